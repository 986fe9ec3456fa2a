/*
 * Holds scene-wide state and the end-of-world countdown. It keeps the gunshot flag that BLAM reads
 * and sets. It starts a conversation only when no listed conversation is active and the requested
 * one has not finished. Each frame it raises the HarshNoiseWall volume and jitters the main
 * camera's field of view as the scene nears 120 seconds. It then loads "TheWorldEnded".
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public bool has_gunshot_happened = false;
    public GameObject[] convos;

    public const float time_until_end = 120.0f;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void TriggerConvo (GameObject convo)
    {
        // Every entry in convos is checked, so one active conversation blocks all others.
        bool active_one_already = false;
        foreach (GameObject c in convos)
        {
            if (c.GetComponent<Conversation>().active == true)
            {
                active_one_already = true;
            }
        }
        if (active_one_already == false && convo.GetComponent<Conversation>().has_finished == false)
        {
            convo.GetComponent<Conversation>().Begin();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Volume follows (t/120)^2.5. At 60 seconds that is about 0.18, and at 120 seconds it
        // reaches 1.
        GameObject.Find("HarshNoiseWall").GetComponent<AudioSource>().volume = Mathf.Pow(Time.timeSinceLevelLoad / time_until_end, 2.5f);

        // The exponent of 6 keeps the jitter tiny for most of the scene. At 60 seconds the factor
        // is about 0.016, so the jitter is at most 0.16 degrees. At 120 seconds it can reach 10
        // degrees.
        if(Camera.main)
            Camera.main.fov = 60.0f + Random.RandomRange(0.0f, 10.0f) * Mathf.Pow(Time.timeSinceLevelLoad / time_until_end, 6.0f);

        if (Time.timeSinceLevelLoad > time_until_end)
        {
            Application.LoadLevel("TheWorldEnded");
        }
    }
}
