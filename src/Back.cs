/*
 * Handles Escape and the back buttons. From the main menu, it opens a rate-us dialog that may quit
 * the app. From the menu scenes, it returns to the main menu, and from the game scene it returns
 * to categories. Leaving the game scene first settles a bankrupt if the shield dialog is open. It
 * then clears every game class's static state through Reset, restores the time scale and calls
 * DisplayAds before loading.
 */
using UnityEngine;

public class Back : MonoBehaviour {
	void Update(){
		if (Input.GetKeyDown (KeyCode.Escape)&&Application.loadedLevelName.Equals("mainmenu")) {
			Quit();
		}
		else if(Input.GetKeyDown (KeyCode.Escape)&&(Application.loadedLevelName.Equals("PlayMenu")
		                                            ||Application.loadedLevelName.Equals("AvatarScene")
		                                            ||Application.loadedLevelName.Equals("CategoryScene"))){
			Application.LoadLevel("mainmenu");
		}
		else if(Input.GetKeyDown (KeyCode.Escape)&&Application.loadedLevelName.Equals("wheeloffortune")){
			GoToScene("CategoryScene");
		}

	}

	public void GoToScene(string sceneName){
		if (Application.loadedLevelName.Equals ("mainmenu")) {
			Quit();
		}
		else if (Application.loadedLevelName.Equals ("wheeloffortune")) {
			if(GameObject.Find ("BuyShieldDialog")){
				GameManager.Instance().Bankrupt("ExitBeforeProcessBankrupt");
			}
			Reset();
			// Time.timeScale persists across scene loads and can be 0 here (CallStateBridge sets
			// it during calls), so it is restored before leaving.
			Time.timeScale=1;
			GameManager.Instance().DisplayAds();
			Application.LoadLevel(sceneName);
		}else{
			Application.LoadLevel(sceneName);
		}
	}
	
	public void GoToHomeFromMenu()
	{
		Application.LoadLevel("mainmenu");
	}
	
	public void GoToAvatarFromCategory()
	{
		Application.LoadLevel("AvatarScene");
	}

	public void Quit(){
		RateDialogPopUp ();
	}

	private void RateDialogPopUp()
	{
		AndroidRateUsPopUp popUp = AndroidRateUsPopUp.Create("Rate Us", "If you enjoy this game, please take a moment to rate it. Thank you!", "market://details?id=com.drabera.theamazingwheeluk");
		popUp.OnComplete += OnRatePopUpClose;
	}
			
	private void OnRatePopUpClose(AndroidDialogResult result) 
	{
		// Rating leaves the app running; remind and decline both quit.
		switch(result) 
		{
		case AndroidDialogResult.RATED:
			Debug.Log("RATED button pressed");
			break;
		case AndroidDialogResult.REMIND:
			Debug.Log("REMIND button pressed");
			Application.Quit ();
			break;
		case AndroidDialogResult.DECLINED:
			Debug.Log("DECLINED button pressed");
			Application.Quit ();
			break;
		}
	}
	
	public void NextQuestion(){
		Reset();
		Time.timeScale=1;
		GameManager.Instance().DisplayAds();
		Load.Instance ().LoadGameScene();
	}
	
	/// <summary>
	/// Static fields survive scene loads, so each game class is reset here to keep the last
	/// puzzle's state out of the next one.
	/// </summary>
	public static void Reset()
	{
		CreateTiles.ResetVariable ();
		AI.ResetVariable();
		mainmenu.ResetVariable();
		Solve.ResetVariable ();
		MoveBox.ResetVariable ();
		Pointer.ResetVariable ();
		SBox.ResetVariable ();
		Backspace.ResetVariable ();
		Player.ResetVariable ();
		ShowAlphabets.ResetVariable ();
		GameUI.ResetVariable ();
	}
}
