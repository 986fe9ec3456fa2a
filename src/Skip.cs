using UnityEngine;

public class Skip : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        

       // Any left click loads the Cliffside scene straight away.
       if(Input.GetMouseButtonDown(0)){
            Application.LoadLevel("Cliffside");
       }
    }
}
