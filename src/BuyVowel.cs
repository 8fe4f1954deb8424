/*
 * On click, sets the current box to 1 and enables every vowel, then disables the used letters;
 * this order keeps used vowels off.
 */
using UnityEngine;

public class BuyVowel : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	void OnMouseDown()
	{
		MoveBox.currentBox=1;
		foreach(string vowel in ShowAlphabets.vowels)
		{
			SetClickable.Enable(vowel);
		}
		
		foreach(string item in ShowAlphabets.used)
		{
			SetClickable.Disable(item);
		}
	}
}
