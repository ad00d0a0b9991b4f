/*
 * Loads build scene 1 three seconds after start, or at once when the mouse button is released.
 */
using UnityEngine;

public class SplashScreen : MonoBehaviour {

    void Start() {
        Invoke("NextScene", 3);
    }

    private void NextScene() {
        Application.LoadLevel(1);
    }

    void Update() {
    	if (Input.GetMouseButtonUp(0)) {
        	NextScene();
    	}
    }
}
