/*
 * Logs the player out. In the game scene it first resets Back and shows ads, then clears the saved
 * account id and returns to the main menu.
 */
using UnityEngine;
using System;

public class LoginManager : MonoBehaviour {
	
	public void LogOut() {
		if (Application.loadedLevelName.Equals ("wheeloffortune")) {
			Back.Reset ();
			GameManager.Instance ().DisplayAds ();
		}
        PlayerPrefs.SetString("AAID", string.Empty);
        Application.LoadLevel("mainmenu");
	}
}
