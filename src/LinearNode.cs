/*
 * Holds one step of a conversation chain. Engage makes this object the Conversation's current
 * node, stamps the engage time and fires engage_callback. Next fires end_callback, then engages
 * whatever linear or branching node next_node holds. Gizmos mark the current node and draw the
 * link.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class LinearNode : MonoBehaviour
{
    public GameObject next_node;
    public Conversation convo;

    [TextArea(3, 10)]
    public string text;

    public int character_index;
    public float autocontinue_time = 2.0f;

    public AudioClip audioclip;
    public AudioSource audio;

    public EventTrigger.TriggerEvent engage_callback;
    public EventTrigger.TriggerEvent end_callback;

    void Start()
    {
        // Start replaces any inspector-assigned audio with the Conversation's AudioSource.
        audio = convo.GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void Engage()
    {
        convo.time_of_last_engage = Time.timeSinceLevelLoad;
        convo.curnode = this.gameObject;

        this.engage_callback.Invoke(new BaseEventData(EventSystem.current));
    }

    public bool Next()
    {
        // end_callback fires even when Next then returns false.
        this.end_callback.Invoke(new BaseEventData(EventSystem.current));
        if (next_node)
        {
            LinearNode nextLin = next_node.GetComponent<LinearNode>();
            // A LinearNode on next_node takes precedence over a BranchingNode.
            if (nextLin)
            {
                nextLin.Engage();
                return true;
            }
            else
            {
                BranchingNode nextBranch = next_node.GetComponent<BranchingNode>();
                if (nextBranch)
                {
                    nextBranch.Engage();
                    return true;
                }
            }
        }

        // False means next_node is empty or holds neither node type.
        return false;
    }

    public void OnDrawGizmos()
    {
        if (convo.curnode == this.gameObject)
        {
            Gizmos.DrawWireSphere(transform.position, 1.0f);
        }
        else
        {
            Gizmos.DrawWireSphere(transform.position, 0.5f);
        }

        if (next_node)
        {
            Gizmos.DrawLine(transform.position, next_node.transform.position);
        }

        // This runs on every gizmo draw, so the object's name follows edits to text.
        this.transform.name = "LINEAR: " + this.text;
    }
}
