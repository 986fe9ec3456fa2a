using UnityEngine;

public class EndTheGame : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Quits four seconds after the scene loads. Application.Quit has no effect in the editor.
        if(Time.timeSinceLevelLoad > 4.0f)
        {
            Application.Quit();
        }
    }
}
