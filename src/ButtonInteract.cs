/*
 * Makes this object's Button interactable half a second after Start, through Invoke.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonInteract : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		Invoke ("SetButtonInteract", 0.5f);
	}
	
	void SetButtonInteract(){
		GetComponent<Button> ().interactable = true;
	}
}
