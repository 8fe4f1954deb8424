/*
 * Keeps the first instance alive across scene loads and destroys any later copy, so Instance
 * refers to the survivor; Instance stays null until an Awake runs.
 */
using UnityEngine;

public class Singleton : MonoBehaviour {
	private static Singleton instance = null;

	public static Singleton Instance {
		get { return instance; }
	}

	void Awake () {
		if (instance != null && instance != this) {
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
	}
}
