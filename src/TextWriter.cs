/*
 * A typewriter effect for a UI Text. SetText stores the full string and resets progress. Update
 * adds frame time to a clock and reveals characters while the clock covers the delay of the last
 * revealed character. Punctuation gives longer pauses, and Skip divides every delay by 20.
 * Changing currentTextLine makes the next Update load that entry of textLines.
 */
using UnityEngine;
using UnityEngine.UI;  //For the Text element
using TMPro;

public class TextWriter : MonoBehaviour {
	public float STANDARD_CHAR_DURATION = 0.2f;
	public float EXCLAMATION_DURATION   = 0.6f;
	public float COMMA_DURATION         = 0.5f;
	public float FULLSTOP_DURATION      = 1f;
	public float NEWLINE_DURATION       = 0.3f;
	public float QUESTION_DURATION      = 1f;
	public float SPACE_DURATION 		= 0.0f;
    public UnityEngine.UI.Text[] textLines;
    public int currentTextLine;

    public Text text;
	public string full_string;

	/// <summary>
	/// Count of characters revealed so far, from 0 up to full_string.Length.
	/// </summary>
	public int curr_char = 0;
	public float t = 0f;
	public float spd;

    /// <summary>
    /// Set by SetText. Update compares it with currentTextLine to spot a line change.
    /// </summary>
    public int previousTextLine = 0;
	
	void Start () {
		text = GetComponent<Text>();

		SetText(textLines[currentTextLine].text);
	}
	
	public void SetText(string s) {
        previousTextLine = currentTextLine;
		full_string = s;
		text.text = string.Empty;
		curr_char = 0;
		spd = 1.0f;
		t = 0f;
	}

	public void Skip () {
		spd = 20;
	}

	public bool IsSkipping () {
		return spd > 1;
	}

	/// <summary>
	/// The wait before the next character depends on the character just shown. Before anything is
	/// shown, 'a' stands in, so the first wait is the standard one.
	/// </summary>
	char GetCurrentDelayCharacter () {
		if (curr_char == 0)
			return 'a';

		return full_string[curr_char-1];
	}

	float GetCharacterDuration(char c) {
		float duration = 0;

		switch (c) {
		case '\n':
			duration = NEWLINE_DURATION;
			break;
		case '\r':
			// A carriage return adds no pause, so "\r\n" pauses only for the newline.
			duration = 0;
			break;
		case '!':
			duration = EXCLAMATION_DURATION;
			break;
		case ',':
			duration = COMMA_DURATION;
			break;
		case '.':
			duration = FULLSTOP_DURATION;
			break;
		case ' ':
			duration = SPACE_DURATION;
			break;
		case '?':
			duration = QUESTION_DURATION;
			break;
		default:
			duration = STANDARD_CHAR_DURATION;
			break;
		}

		// For example, after Skip a full stop waits 1/20 = 0.05 seconds.
		return duration / spd;
	}

	void Update () {
		bool added = false;
		// Mechanisms for dynamically rendering characters over time
		// Add new characters once enough time has elapsed
		while (curr_char < full_string.Length) {
			char c = GetCurrentDelayCharacter();
			float dur = GetCharacterDuration(c);
			if (dur > t)
				break;
			
			t -= dur;
			curr_char++;
			added = true;
		}

		// Text has been added, designate it for re-render
		if (added) {
			// The text is rebuilt only on frames where something was revealed.
			text.text = full_string.Substring(0, curr_char);
		}

		// increment the clock
		t += Time.deltaTime;

        // SetText resets previousTextLine, so a change of line reloads only once.
        if (currentTextLine != previousTextLine)
        {
            SetText(textLines[currentTextLine].text);
        }
        
	}

	public bool IsDone() {
		// An empty string counts as done at once.
		return curr_char == full_string.Length;
	}
}
