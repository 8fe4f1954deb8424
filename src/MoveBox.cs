/*
 * Slides the Choice panel and the KeyPad between a shown and a hidden height each frame. The
 * static currentBox picks which one is up.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoveBox : MonoBehaviour {
	
	public static int currentBox;

	static GameObject KeyPad;
	static GameObject Choice = null;

	// Use this for initialization
	void Start () {
		Choice = GameObject.Find ("Choice");
		KeyPad = GameObject.Find ("KeyPad");
	}

	// Update is called once per frame
	void Update () {
		// Values other than 0 and 1 leave both panels where they are.
		switch (currentBox) {
		case (0) :
			moveBox(Choice, true);
			moveBox(KeyPad, false);
			break;
		case (1) :
			moveBox(Choice, false);
			moveBox(KeyPad, true);
			break;
		}
	}

	public static void moveBox(GameObject obj, bool moveUp) {
		Vector3 currentPosition = obj.transform.position;
		Vector3 newVector;

		if (moveUp) {
			newVector = new Vector3 (-1.2f, -3.4f, -1.0f);	
		} else {
			newVector = new Vector3 (-1.2f, -7.0f, -1.0f);	
		}
		// Lerping toward a fixed target with t = 4 * deltaTime eases in. At 60 fps, each frame
		// covers about 6.7% of the remaining gap, so movement slows near y -3.4 (up) or -7.0
		// (down).
		obj.transform.position = Vector3.Lerp (currentPosition, newVector, 4 * Time.deltaTime);
	}

	public static void ResetVariable() {
		MoveBox.currentBox = 0;
	}
}
