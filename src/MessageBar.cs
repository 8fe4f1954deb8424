using UnityEngine;
using UnityEngine.UI;

public class MessageBar : MonoBehaviour {

	public TextMesh messageBar;
	Text categoryText;

	// Use this for initialization
	void Start () {
		categoryText = gameObject.GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update () {
		// Copies the TextMesh text into the Text on this object every frame.
		categoryText.text = messageBar.text;
	}
}
