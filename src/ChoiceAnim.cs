/*
 * Animates one choice label. Visibility rises 0.1 per frame while BeSeen is called each frame and
 * falls otherwise, because be_visible is cleared after every Update. A mouse ray hitting the
 * RaycastBox child raises selectyness. Scale combines visibility and selectyness. Alpha comes from
 * silent_countdown, which Conversation sets to the fraction of the silent timeout that has passed.
 */
using UnityEngine;
using TMPro;

public class ChoiceAnim : MonoBehaviour
{
    float visibility = 0;
    bool be_visible = false;
    public Camera thecamera;

    public GameObject my_collider;
    float selectyness = 0;

    public string thetext = "";

    public Conversation convo;

    public float silent_countdown = 1;

    // Start is called before the first frame update
    void Start()
    {
        my_collider = transform.Find("RaycastBox").gameObject;
    }

    // Update is called once per frame
    void Update()
    {
        if (be_visible == true)
        {
            visibility += 0.1f;
        }
        else
        {
            visibility -= 0.1f;
        }
        visibility = Mathf.Clamp(visibility, 0.0f, 1.0f);
        // Clearing this means the label fades out as soon as Conversation stops calling BeSeen.
        be_visible = false;


        // For example, a countdown of 0 gives alpha 1, 0.75 gives sqrt(0.25) = 0.5, and 1 or more
        // gives 0. The label fades as the silent option approaches.
        GetComponent<TextMeshProUGUI>().alpha = Mathf.Sqrt(Mathf.Clamp(1.0f - silent_countdown, 0.0f, 1.0f));

        if (thecamera)
        {
            Ray ray = thecamera.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (my_collider.GetComponent<BoxCollider>().Raycast(ray, out hit, 100.0f))
            {
                // Hover raises selectyness by 0.3 per frame but it falls by only 0.1, so
                // highlighting comes on faster than it goes away.
                selectyness += 0.3f;
            }
            else
            {
                selectyness -= 0.1f;
            }
        }
        else
        {
            selectyness -= 0.1f;
        }


        // With full visibility, the scale is 0.07 when not hovered and 0.085 at full selectyness.
        transform.localScale = new Vector3(visibility, visibility, visibility) * (0.07f + selectyness * 0.015f);

        selectyness = Mathf.Clamp(selectyness, 0.0f, 1.0f);
    }

    public void BeSeen()
    {
        be_visible = true;
    }
}
