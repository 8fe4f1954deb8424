/*
 * Keeps one music object alive across scenes and switches off the main camera's AudioListener
 * while the app is paused.
 */
using UnityEngine;
using UnityEngine.UI;

public class Music : MonoBehaviour {

	static Music instance = null;
	
	public static Music Instance{
		get { return instance; }
	}

	void Awake()
	{
		if (instance != null && instance != this) {
			Destroy (gameObject);
			return;
		} else {
			instance = this;
		}
		
		DontDestroyOnLoad(gameObject);
	}

	void OnApplicationPause(bool pause) {
		if (pause) {
			// Camera.main needs a camera tagged MainCamera with an AudioListener in the current
			// scene.
			Camera.main.GetComponent<AudioListener> ().enabled = false;
		} else {
			Camera.main.GetComponent<AudioListener> ().enabled = true;
		}
	}
}
