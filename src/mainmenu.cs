/*
 * Main menu buttons and the static player settings they set. Click dispatches on the button
 * GameObject's name. Guest play logs in through the member service and routes in the callback,
 * while pass-and-play routes straight away. Increase and Decrease keep the player count between 2
 * and 3 and swap its sprite, and Exit quits.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text.RegularExpressions;

using SelviNia;

public class mainmenu : MonoBehaviour {

	public static bool playermenu = false;
	public static int totalPlayers = 2;

	// Use this for initialization
	void Start () {
		playermenu = false;
	}

	public static void FBLoadLevel() {
		AI.singlePlayer = true;
		totalPlayers = 2;
		playermenu = true;
		nameselect.numberPlayers = totalPlayers;
        Load.Instance().CheckLoadScene("CheckScene");
	}

	public void Click() {
		switch (this.gameObject.name) {
			case "PlayAsGuestButton":
				AI.singlePlayer = true;
				totalPlayers = 2;
				playermenu = true;
				nameselect.numberPlayers = totalPlayers;
				// The button is disabled to block a second login. The spinner is stopped in
				// playAsGuestCallback.
				this.gameObject.GetComponent<Button>().interactable = false;
				Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
				Handheld.StartActivityIndicator();
			DrabeRa.Instance.loginAsGuest("com.drabera.theamazingwheeluk", new DrabeRaDelegate(playAsGuestCallback));
				break;
			case "PassPlay":
				AI.singlePlayer = false;
				playermenu = true;
				nameselect.numberPlayers = totalPlayers;
				Load.Instance().CheckLoadScene("CheckScene");
				break;

			case "Increase" :
				if(totalPlayers < 3) {
						totalPlayers = totalPlayers + 1;
					// Loads a sprite named after the count; for example, 3 gives
					// "Images/MainMenu/3 Players".
					GameObject.Find ("NoOfPlayers").GetComponent<SpriteRenderer> ().sprite = Resources.Load ("Images/MainMenu/" + totalPlayers.ToString () + " Players", typeof(Sprite)) as Sprite;
				}
				break;

			case "Decrease" :
				if(totalPlayers > 2) {
					totalPlayers = totalPlayers - 1;
					GameObject.Find ("NoOfPlayers").GetComponent<SpriteRenderer> ().sprite = Resources.Load ("Images/MainMenu/" + totalPlayers.ToString () + " Players", typeof(Sprite)) as Sprite;
				}
				break;

			case "Exit" :
				Application.Quit();
				break;
		}
    }

    public void PlayAsGuest()
    {
        AI.singlePlayer = true;
        totalPlayers = 2;
        playermenu = true;
    }

	bool ValidName(string name) {
		// Matches when the name has at least one ASCII letter anywhere: "a1" passes, while "123"
		// and the empty string fail.
		Regex rgx = new Regex("^(?=.*[a-zA-Z]).+$");
		return rgx.IsMatch(name);
	}

	public static void ResetVariable() {
		totalPlayers = 2;
		playermenu = false;
	}

	public void playAsGuestCallback (AAResult result) {
		if (result != null) {
			// The returned account id is saved only for a guest login. Routing runs either way,
			// even for a null result.
			if (DrabeRa.Instance.isGuestLogin ()) {
				PlayerPrefs.SetString ("AAID", result.value ["AAid"].ToString ());
			}
		}
		Handheld.StopActivityIndicator ();
		Load.Instance ().CheckLoadScene ("CheckScene");
	}
}
