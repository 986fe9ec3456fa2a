/*
 * Waits eight seconds after this scene loads, then loads the intro scene.
 */
using UnityEngine;

public class TheWorldEnded : MonoBehaviour{
	private void Start() {
	}

	private void Update() {
		if (Time.timeSinceLevelLoad > 8f) {
        	Application.LoadLevel("intro");
		}
	}
}
