/*
 * Copies the category TextMesh into a UI Text. After a static SwitchText(true) call, it shows
 * normalMessage for 2.5 seconds instead, then switches back.
 */
using UnityEngine;
using UnityEngine.UI;

public class CategoriesText : MonoBehaviour {

	public TextMesh categoryMessage;
	public Text normalMessage;
	Text categoryText;
	static bool switchToMessage = false;
	float timer = 0;
	// Use this for initialization
	void Start () {
		categoryText = gameObject.GetComponent<Text> ();
		ResetVariable ();
	}
	
	// Update is called once per frame
	void Update () {
		if (!switchToMessage) {
				categoryText.text = categoryMessage.text;
						}
		else {
			// The timer runs only while the message shows and resets to 0 once it passes 2.5
			// seconds.
			timer += Time.deltaTime;
			categoryText.text = normalMessage.text;
			if(timer>2.5f){
				timer=0;
				SwitchText(false);
			}
		}
	}
	
	public static void SwitchText (bool b) {
		switchToMessage = b;
	}
	
	public void ResetVariable()
	{
		switchToMessage = false;
	}
}
