using UnityEngine;
using UnityEngine.UI;

public class QuitTheGame : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Input.GetKeyDown (KeyCode.Escape)) 
		{
			// Application.Quit is ignored in the editor; only built players close.
			Application.Quit ();
		}
	}
}
