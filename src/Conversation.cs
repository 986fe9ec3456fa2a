/*
 * Runs a dialogue graph of LinearNode and BranchingNode objects. Begin starts at firstnode, spawns
 * a DialogueText prefab, unlocks and shows the cursor, and switches from the first-person
 * controller to the conversation camera. End reverses those steps and marks has_finished. While
 * active, Update either advances a linear node, by timer or by click, or lays out and resolves a
 * branching node's choices. Nodes move the conversation by setting curnode and time_of_last_engage
 * in their Engage methods.
 */
using UnityEngine;
using TMPro;
using UnityStandardAssets.Characters.FirstPerson;

public class Conversation : MonoBehaviour
{
    /// <summary>
    /// The only record of position in the graph. Nodes overwrite it when they engage.
    /// </summary>
    public GameObject curnode;
    public GameObject thetext;
    public GameObject[] choicetexts;
    public string[] charnames;
    public GameObject firstnode;
    public bool active;

    

    public int num_characters_talking = 1;


    /// <summary>
    /// Written by Begin and by every node's Engage. All delays in Update are measured from it.
    /// </summary>
    public float time_of_last_engage = 0.0f;

    public GameObject anchor1;
    public GameObject anchor2;

    GameObject fps;
    public GameObject convocam;

    public Color[] charcolors;

    public bool has_finished = false;

    // Start is called before the first frame update
    void Start()
    {
        curnode = firstnode;
        fps = GameObject.Find("FPSControllerNarrative");

        // The conversation camera stays off until Begin.
        convocam.active = false;
    }

    public void Begin()
    {
        active = true;
        curnode = firstnode;

        LinearNode l = curnode.GetComponent<LinearNode>();
        // Only a linear first node is engaged. A branching first node is handled directly by
        // Update, since curnode already points at it.
        if (l)
        {
            l.Engage();
        }
        // The first text always goes under anchor1, whatever character_index the first node has.
        thetext = Instantiate(Resources.Load("DialogueText"), anchor1.transform) as GameObject;
        time_of_last_engage = Time.timeSinceLevelLoad;

        // The cursor is unlocked through the controller before the controller object is
        // deactivated below.
        fps.GetComponent<FirstPersonController>().m_MouseLook.SetCursorLock(false);

        fps.active = false;
        convocam.active = true;

        Cursor.visible = true;
    }

    public void End()
    {
        active = false;
        fps.active = true;
        convocam.active = false;

        Cursor.visible = false;

        fps.GetComponent<FirstPersonController>().m_MouseLook.SetCursorLock(true);

        // Once set, GameManager.TriggerConvo refuses to begin this conversation again. BLAM's
        // gunshot check also stops passing for it.
        has_finished = true;
    }

    // Update is called once per frame
    void Update()
    {
        if(active == true)
        {
            LinearNode l = curnode.GetComponent<LinearNode>();
            if (l)
            {
                // An autocontinue_time of 0 disables the timer. With 3, the node advances on the
                // first frame more than 3 seconds after it engaged.
                if(l.autocontinue_time != 0.0f)
                {
                    if(Time.timeSinceLevelLoad - time_of_last_engage > l.autocontinue_time)
                    {
                        // When Next returns true and the new current node is linear, a fresh text
                        // is spawned under the anchor for its speaker. When Next returns false,
                        // the conversation ends.
                        if (l.Next())
                        {
                            l = curnode.GetComponent<LinearNode>();
                            if (l)
                            {
                                if (l.character_index == 0)
                                    thetext = Instantiate(Resources.Load("DialogueText"), anchor1.transform) as GameObject;
                                else
                                    thetext = Instantiate(Resources.Load("DialogueText"), anchor2.transform) as GameObject;
                            }
                        }
                        else
                        { End(); }
                    }
                }

                // The 0.02-second gap keeps a click from advancing a node in the same moment it
                // was engaged.
                if (Input.GetMouseButtonDown(0) && Time.timeSinceLevelLoad - time_of_last_engage > 0.02f)
                {

                    if (l.Next())
                    {
                        l = curnode.GetComponent<LinearNode>();
                        if (l)
                        {
                            if (l.character_index == 0)
                                thetext = Instantiate(Resources.Load("DialogueText"), anchor1.transform) as GameObject;
                            else
                                thetext = Instantiate(Resources.Load("DialogueText"), anchor2.transform) as GameObject;
                        }
                    }
                    else
                    { End(); }
                }
                // Runs every frame. It resets the color and text and hands the node's line to
                // TextAnim, so charcolors needs an entry for every character_index used.
                if (thetext)
                {
                    l = curnode.GetComponent<LinearNode>();
                    if (l)
                    {
                        thetext.GetComponent<TextMeshProUGUI>().color = charcolors[l.character_index];

                        thetext.GetComponent<TextMeshProUGUI>().text = "";
                        thetext.GetComponent<TextAnim>().thetext = l.text;
                        thetext.GetComponent<TextAnim>().BeSeen();
                    }
                }
            }
            // curnode is read again here, so a linear node that just advanced to a branching node
            // gets its choices in the same frame.
            BranchingNode b = curnode.GetComponent<BranchingNode>();
            if (b)
            {
                int z = 0;
                foreach (GameObject o in choicetexts)
                {
                    // Choice slots beyond the number of choices are not touched and get no BeSeen
                    // call, so their ChoiceAnim fades them out.
                    if (z < b.choices.Length)
                    {
                        o.GetComponent<TextMeshProUGUI>().text = b.choices[z];

                        o.GetComponent<ChoiceAnim>().thetext = b.choices[z];
                        o.GetComponent<ChoiceAnim>().BeSeen();
                        o.GetComponent<ChoiceAnim>().thecamera = convocam.GetComponent<Camera>();
                        o.GetComponent<ChoiceAnim>().convo = this;

                        if (b.has_silent_option && b.silent_option)
                        {
                            // For example, with a 3-second timeout and 1.5 seconds elapsed, the
                            // countdown is 0.5.
                            o.GetComponent<ChoiceAnim>().silent_countdown = (Time.timeSinceLevelLoad - time_of_last_engage) / b.silent_option_timeout;
                        }
                        else
                        {
                            o.GetComponent<ChoiceAnim>().silent_countdown = 0;
                        }
                    }
                    z++;
                }
                // The silent option engages a new node, which resets time_of_last_engage. If that
                // node is linear, a text is spawned for it.
                if (b.has_silent_option && b.silent_option && Time.timeSinceLevelLoad - time_of_last_engage > b.silent_option_timeout)
                {
                    b.SilentOption();

                    l = curnode.GetComponent<LinearNode>();
                    if (l)
                    {
                        if (l.character_index == 0)
                            thetext = Instantiate(Resources.Load("DialogueText"), anchor1.transform) as GameObject;
                        else
                            thetext = Instantiate(Resources.Load("DialogueText"), anchor2.transform) as GameObject;
                    }
                }

                // Only a click on a choice whose target is a LinearNode sets this true. A
                // branching target is shown by the branching path on the next frame.
                bool chose_line = false;
                z = 0;
                foreach (GameObject o in choicetexts)
                {
                    if (z < b.choices.Length)
                    {
                        // Each choice slot needs a RaycastBox child. A click counts only when the
                        // ray hits that box within 100 units.
                        GameObject choice_box = o.transform.Find("RaycastBox").gameObject;
                        Ray ray = convocam.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
                        RaycastHit hit;
                        if (choice_box.GetComponent<BoxCollider>().Raycast(ray, out hit, 100.0f))
                        {
                            if (Input.GetMouseButtonDown(0))
                            {
                                // Only a click inside a box sets chose_line. Otherwise it stays false
                                // and nothing advances.
                                chose_line = b.ChooseOption(z);
                            }
                        }
                    }
                    z++;
                }
                if (chose_line)
                {
                    l = curnode.GetComponent<LinearNode>();
                    if (l)
                    {
                        if (l.character_index == 0)
                            thetext = Instantiate(Resources.Load("DialogueText"), anchor1.transform) as GameObject;
                        else
                            thetext = Instantiate(Resources.Load("DialogueText"), anchor2.transform) as GameObject;
                    }
                }
            }

        }
    }
}
