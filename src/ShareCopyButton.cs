/*
 * Clears the share field on enable and copies a label's text into it and into FbSetup's winning
 * string. After an edit, the field's text is saved back to that string.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShareCopyButton : MonoBehaviour 
{
	public Text txt;
	public InputField txtInput; 
	// Use this for initialization
	void OnEnable () 
	{
		txtInput.text = string.Empty;
	}
	
	public void copyText()
	{
		txtInput.text = txt.text;
		FbSetup.Instance().winningString= txt.text;
	}
	
	public void completeEdit()
	{
		FbSetup.Instance().winningString= txtInput.text;
	}
}
