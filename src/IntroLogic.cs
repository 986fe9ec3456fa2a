/*
 * Times the intro title card. The main text fades in after main_text_start_time and the author
 * line after author_start_time. Both fade out after time_start_fade_out, and the "Cliffside" scene
 * loads after time_next_scene. With the defaults these times are 6, 12, 18 and 24 seconds.
 */
using UnityEngine;
using TMPro;

public class IntroLogic : MonoBehaviour
{
    public GameObject main_text;
    public GameObject author;

    TextMeshProUGUI maintext_mesh;
    TextMeshProUGUI author_mesh;

    public float main_text_start_time = 6.0f;
    public float author_start_time = 12.0f;
    public float time_start_fade_out = 18.0f;
    public float time_next_scene = 24.0f;

    // Start is called before the first frame update
    void Start()
    {
        maintext_mesh = main_text.GetComponent<TextMeshProUGUI>();
        author_mesh = author.GetComponent<TextMeshProUGUI>();

        // Both texts start hidden, so the fades begin from zero.
        maintext_mesh.alpha = 0.0f;
        author_mesh.alpha = 0.0f;
    }

    // Update is called once per frame
    void Update()
    {
        if(Time.timeSinceLevelLoad > main_text_start_time && Time.timeSinceLevelLoad < time_start_fade_out)
        {
            // The step is per frame, so fade speed depends on frame rate. At 0.01 per frame, full
            // opacity takes 100 frames.
            maintext_mesh.alpha = Mathf.Clamp(maintext_mesh.alpha + 0.01f, 0.0f, 1.0f);
        }
        if (Time.timeSinceLevelLoad > author_start_time && Time.timeSinceLevelLoad < time_start_fade_out)
        {
            // The author line steps 0.02 per frame, so it reaches full opacity in 50 frames.
            author_mesh.alpha = Mathf.Clamp(author_mesh.alpha + 0.02f, 0.0f, 1.0f);
        }
        // Fade-in stops at time_start_fade_out, so only this fade-out branch runs from then on.
        if (Time.timeSinceLevelLoad > time_start_fade_out)
        {
            maintext_mesh.alpha = Mathf.Clamp(maintext_mesh.alpha - 0.01f, 0.0f, 1.0f);
            author_mesh.alpha = Mathf.Clamp(author_mesh.alpha - 0.01f, 0.0f, 1.0f);
        }
        if (Time.timeSinceLevelLoad > time_next_scene)
        {
            Application.LoadLevel("Cliffside");
        }
    }
}
