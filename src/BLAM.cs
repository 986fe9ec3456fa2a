/*
 * Stages a timed gunshot. Once 40 seconds have passed in the scene, and neither the kids'
 * conversation nor the gun conversation is running or finished, it plays this object's
 * AudioSource. It then swaps the living gunman for the dead one, disables the gunman's zone and
 * points the kids' conversation at a skip node. A flag on GameManager stops the gunshot from
 * repeating. The objects are looked up by name, so those names must exist in the scene.
 */
using UnityEngine;

public class BLAM : MonoBehaviour
{
    GameObject alive_gunner;
    GameObject dead_gunner;
    GameObject gunner_zone;

    public Conversation kids_convo;
    public Conversation gun_convo;

    public GameObject skip_kid_convo_node;

    // Start is called before the first frame update
    void Start()
    {
        alive_gunner = GameObject.Find("AliveGunMan");
        dead_gunner = GameObject.Find("DeadGunMan");
        gunner_zone = GameObject.Find("GunGuyZone");
        // The dead gunman stays hidden until the gunshot swaps him in.
        dead_gunner.active = false;
    }

    // Update is called once per frame
    void Update()
    {
        if(Time.timeSinceLevelLoad > 40.0f)
        {
            if(kids_convo.active == false && kids_convo.has_finished == false)
            {
                if(gun_convo.active == false && gun_convo.has_finished == false)
                {
                    DoGunshot();
                }
            }
        }
    }

    public void DoGunshot()
    {
        if(GameObject.Find("GameManager").GetComponent<GameManager>().has_gunshot_happened == false)
        {
            GetComponent<AudioSource>().Play();
            dead_gunner.active = true;
            alive_gunner.active = false;
            gunner_zone.active = false;

            
            // Both fields are set because Conversation.Begin resets curnode to firstnode. Setting
            // curnode alone would be overwritten on Begin.
            kids_convo.firstnode = skip_kid_convo_node;
            kids_convo.curnode = skip_kid_convo_node;

            GameObject.Find("GameManager").GetComponent<GameManager>().has_gunshot_happened = true;
            
        }
    }

    public void KillPlayer()
    {
        // Loads the "YouDied" scene.
        Application.LoadLevel("YouDied");
    }

    



}
