/*
 * A dialogue node that offers choices. Conversation shows the choices strings as labels and calls
 * ChooseOption with the index the player clicked. The matching entry of next_nodes is then
 * engaged, which makes it the conversation's current node, and end_callback fires. SilentOption
 * does the same for silent_option when the player waits past the timeout, and fires
 * silent_callback instead. Both use the Engage timestamp that Conversation keeps. OnDrawGizmos
 * draws the node and its links in the editor.
 */
using UnityEngine;
using UnityEngine.EventSystems; // IMPORTANT

public class BranchingNode : MonoBehaviour
{
    /// <summary>
    /// Indexed in step with choices: choices[i] is the label for next_nodes[i].
    /// </summary>
    public GameObject[] next_nodes;
    public GameObject silent_option;
    public Conversation convo;
    public string[] choices;
    /// <summary>
    /// Seconds after Engage before Conversation takes the silent option. It only applies when
    /// has_silent_option is set and silent_option is assigned.
    /// </summary>
    public float silent_option_timeout = 3;
    public bool has_silent_option;
    public EventTrigger.TriggerEvent end_callback;
    public EventTrigger.TriggerEvent silent_callback;

    RadioVoices radiovoices;

    // Start is called before the first frame update
    void Start()
    {
        radiovoices = GameObject.Find("RadioVoices").GetComponent<RadioVoices>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Engage()
    {
        // Conversation measures the click delay, the auto-continue timer and the silent timeout
        // from this timestamp.
        convo.time_of_last_engage = Time.timeSinceLevelLoad;
        convo.curnode = gameObject;
    }

    public void SilentOption()
    {
        Debug.Log("Silent option!");
        // If silent_option has neither node component, nothing is engaged and no callback fires.
        LinearNode l = silent_option.GetComponent<LinearNode>();
        if (l)
        {
            l.Engage();
            silent_callback.Invoke(new BaseEventData(EventSystem.current));
        }
        BranchingNode b = silent_option.GetComponent<BranchingNode>();
        if (b)
        {
            b.Engage();
            silent_callback.Invoke(new BaseEventData(EventSystem.current));
        }
    }

    /// <summary>
    /// Returns true only when the chosen node is a LinearNode. Conversation uses that result to
    /// decide whether to spawn a new dialogue text. A branching target returns false, and so does
    /// an option with no matching index. For example, with next_nodes [A, B] and option 1, A is
    /// skipped at i=0 and B is engaged at i=1.
    /// </summary>
    public bool ChooseOption(int option)
    {
        int i = 0;

        foreach (GameObject o in next_nodes)
        {
            if (option == i)
            {
                // If a target carries both components, the LinearNode check runs first and wins.
                LinearNode a = o.GetComponent<LinearNode>();
                if (a)
                {
                    a.Engage();
                    end_callback.Invoke(new BaseEventData(EventSystem.current));
                    radiovoices.Be(true);
                    return true;
                }
                BranchingNode b = o.GetComponent<BranchingNode>();
                if (b)
                {
                    b.Engage();
                    end_callback.Invoke(new BaseEventData(EventSystem.current));
                    radiovoices.Be(true);
                    return false;
                }
            }
            i += 1;
        }

        return false;
    }

    public void OnDrawGizmos()
    {
        Gizmos.color = Color.blue;

        // A larger sphere marks the node the conversation is currently on.
        if (convo.curnode == gameObject)
        {
            Gizmos.DrawWireSphere(transform.position, 1.0f);
        }
        else
        {
            Gizmos.DrawWireSphere(transform.position, 0.5f);
        }

        // Links are colored by index: the first red, the second green, the third yellow, the
        // fourth clear.
        Color[] colors = { Color.red, Color.green, Color.yellow, Color.clear };

        int i = 0;
        foreach (GameObject o in next_nodes)
        {
            Gizmos.color = colors[i];
            Gizmos.DrawLine(transform.position, o.transform.position);
            i++;
        }

        if (has_silent_option)
        {
            if (silent_option)
            {
                Gizmos.color = Color.black;
                Gizmos.DrawLine(transform.position, silent_option.transform.position);
            }
        }

        // Renames the object after its first choice, so choices must contain at least one entry.
        transform.name = "BRANCHING: " + choices[0];
    }
}
