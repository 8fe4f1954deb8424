using UnityEngine;

/// <summary>
/// The round in the game scene: its category, the jackpot and bonus-shield flags of the current
/// pick, the Buy Shield dialog, the win and lose panels, and the round's interstitial.
/// </summary>
public class GameManager : MonoBehaviour {

	public Category category;
	public Pointer pointer;
	public bool jackpot;
	public bool bonusShield;

	public AudioClip guessCorrectSound;
	public AudioClip guessWrongSound;

	public GameObject buyShieldDialog;
	public GameObject winPanel;
	public GameObject losePanel;

	private bool roundOver;
	private static GameManager gameManager;

	void Awake () {
		gameManager = this;
	}

	void Start () {
		jackpot = false;
		bonusShield = false;
		roundOver = false;
		category.Categorize();
		GameObject.Find("AdmobManager").GetComponent<GoogleMobileAdsManager>().RequestInterstitial();
	}

	public static GameManager Instance () {
		return gameManager;
	}

	public void EnablePanel (string panelName) {
		switch (panelName) {
		case "BuyShield":
			buyShieldDialog.SetActive(true);
			Timer.timerEnabled = false;
			break;
		}
	}

	/// <summary>
	/// Settles seat 0's bankrupt: a held shield is used, else gold goes to 0. The turn timer that
	/// the dialog stopped runs again first, so a computer's spin in the pointer's settling stops it.
	/// </summary>
	public void Bankrupt () {
		Timer.timerEnabled = true;
		pointer.Bankrupt();
	}

	/// <summary>
	/// "ExitBeforeProcessBankrupt": the player leaves with the Buy Shield dialog open, so the
	/// bankrupt stands and 0 gold is saved.
	/// </summary>
	public void Bankrupt (string state) {
		switch (state) {
		case "ExitBeforeProcessBankrupt":
			GameUI.gold = 0;
			GameUI.SaveGoldData();
			break;
		}
	}

	// The Buy Shield dialog's decline button.
	public void DeclineShield () {
		Bankrupt();
		buyShieldDialog.SetActive(false);
	}

	public void SetWin () {
		if (roundOver) return;
		roundOver = true;
		winPanel.SetActive(true);
	}

	/// <summary>
	/// A lost round costs seat 0 the category's loseScore, never below 0 gold.
	/// </summary>
	public void SetLose () {
		if (roundOver) return;
		roundOver = true;
		GameUI.gold = Mathf.Max(0, GameUI.gold - Category.loseScore);
		GameUI.SaveGoldData();
		losePanel.SetActive(true);
	}

	public void DisplayAds () {
		GameObject.Find("AdmobManager").GetComponent<GoogleMobileAdsManager>().ShowInterstitial();
	}
}
