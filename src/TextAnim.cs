/*
 * Reveals thetext one character at a time on a TextMeshPro label while BeSeen keeps being called,
 * and collapses the label to zero scale otherwise. Each Update adjusts a visibility fraction
 * clamped to 0–1, shows that share of the string, and calls Be(false) on RadioVoices while the
 * reveal is unfinished.
 */
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

public class TextAnim : MonoBehaviour
{
    public string thetext = string.Empty;
    float visibility = 0.0f;
    bool be_visible;

    Camera thecamera;

    const float thinking_time_max = 0.05f;
    float thinking_time = 0f;

    RadioVoices radiovoices;
    Vector3 shown_scale;



    // Start is called before the first frame update
    void Start()
    {
        thecamera = Camera.main;
        shown_scale = transform.localScale;
        GetComponent<TextMeshProUGUI>().text = string.Empty;
        radiovoices = GameObject.Find("RadioVoices").GetComponent<RadioVoices>();
    }

    // Update is called once per frame
    void Update()
    {
        if (be_visible)
        {
            // This counter is never reset, so the reveal starts on the third visible frame (0.06 ≥
            // 0.05) and never waits again.
            thinking_time += 0.02f;
            if (thinking_time >= TextAnim.thinking_time_max)
            {
                visibility += Random.Range(0.005f, 0.015f);
            }
        }
        else
        {
            // Hiding drops visibility by 0.05 per frame, so a fully shown text empties in 20
            // frames.
            visibility -= TextAnim.thinking_time_max;
        }

        visibility = Mathf.Clamp(visibility, 0, 1);

            if (be_visible)
            {
                transform.localScale = shown_scale;
               
                //text
                if(visibility < 1.0f && thinking_time >= thinking_time_max){
                    radiovoices.Be(false);
                }
                
                // The cast truncates: with visibility 0.5 and a 9-character string, 4 characters
                // show.
                this.GetComponent<TextMeshProUGUI>().text = thetext.Substring(0, (int)(visibility * thetext.Length));

            }
            else
            {
                //hide
                transform.localScale = new Vector3(visibility,visibility,visibility)*0;
            }
            // The flag is cleared every frame, so the text starts hiding unless BeSeen (or holding
            // O) runs again before the next Update.
            be_visible = false;
        if(Input.GetKey(KeyCode.O)){
            BeSeen();
        }
    }

    public void BeSeen()
    {
        be_visible = true;
    }

}
