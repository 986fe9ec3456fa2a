/*
 * Makes this object's BoxCollider clickable. When the mouse ray from the main camera hits the
 * collider closer than 4 units, the cursor icon is told to enlarge. A left click in that state
 * asks GameManager to begin convo_to_start, which GameManager may refuse.
 */
using UnityEngine;

public class InteractiveZone : MonoBehaviour
{
    public GameObject convo_to_start;
    public GameObject manager;

    // Start is called before the first frame update
    void Start()
    {
        manager = GameObject.Find("GameManager");
    }

    // Update is called once per frame
    void Update()
    {
        bool mouse_is_here = false;

        if (Camera.main)
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            // The raycast reaches up to 100 units, but only hits closer than 4 units count.
            if (GetComponent<BoxCollider>().Raycast(ray, out hit, 100.0f))
            {
                if (hit.distance < 4.0f)
                {
                    if (Input.GetMouseButtonDown(0))
                    {
                        manager.GetComponent<GameManager>().TriggerConvo(convo_to_start);
                    }

                    mouse_is_here = true;
                }
            }
        }

        GameObject game_cursor = GameObject.Find("MouseCursorIcon");
        // This only ever sets wantbloat to true. It never clears it.
        if(game_cursor && mouse_is_here)
        {
            game_cursor.GetComponent<MouseIconAnim>().wantbloat = true;
        }

    }
}
