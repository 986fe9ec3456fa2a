using UnityEngine;
using UnityEngine.UI;
public class RadioVoices : MonoBehaviour {
	public float vol;
	bool be;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if( be == true)
		{
			vol += 0.1f;
		}
		else
		{
			vol -= 0.1f;
		}
		vol = Mathf.Clamp (vol, 0 , 1);
		GetComponent<AudioSource> ().volume = vol;
		// Cleared every frame, so Be must be called each frame to hold volume.
		be = false;
	}
	public void Be(bool fullon = false)
	{
		be = true;
		if (fullon == true) 
		{
			vol = 1;
		}
	}
}
