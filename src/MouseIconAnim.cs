using UnityEngine;

public class MouseIconAnim : MonoBehaviour
{
    public float vis;
    public bool wantbloat;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if(wantbloat)
        {
            // Five frames reach full size.
            vis += 0.2f;
        }
        else
        {
            vis -= 0.2f;

        }

        vis = Mathf.Clamp(vis, 0, 1);

        transform.localScale = new Vector3(1.3f, 1.3f, 1.3f) * vis;


        // Reset each frame, so hover code must set it every frame.
        wantbloat = false;
    }
}
