using UnityEngine;
using UnityEngine.UI;

public class ChoiceButton : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Button button = GetComponent<Button>();
        button.onClick.AddListener(TaskOnClick);
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Only logs. Start requires a Button component on the same object.
    /// </summary>
    void TaskOnClick()
    {
        Debug.Log("You have clicked the button!");
    }
}
