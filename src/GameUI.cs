using UnityEngine;

/// <summary>
/// Sits on the Spin button. Holds seat 0's gold and the prize of the current spin; a click spins
/// the wheel for whoever's turn it is.
/// </summary>
public class GameUI : MonoBehaviour {

	public static float gold;
	public static int currentPrize;

	// Angular speed range of a spin, in degrees per second.
	public float minSpinSpeed = 400f;
	public float maxSpinSpeed = 900f;

	private static GameUI instance;

	// Awake runs before any Start, so Pointer.Start already shows the saved gold.
	void Awake () {
		instance = this;
		gold = PlayerPrefs.GetFloat("gold", 0);
	}

	void OnMouseDown () {
		Spin();
	}

	public static void Spin () {
		SetClickable.Disable("Spin");
		SetClickable.Disable("Solve");
		SetClickable.Disable("BuyVowel");
		Timer.timerEnabled = false;

		Pointer.firstSpin = false;
		Pointer.hasRead = false;
		Pointer.spinning = true;

		GameObject mainWheel = GameObject.Find("Main Wheel");
		mainWheel.GetComponent<FreezeWheel>().SetFreezeWheel(false);
		mainWheel.GetComponent<Rigidbody2D>().angularVelocity = Random.Range(instance.minSpinSpeed, instance.maxSpinSpeed);
	}

	/// <summary>
	/// Saves seat 0's gold and refreshes the labels that show it.
	/// </summary>
	public static void SaveGoldData () {
		PlayerPrefs.SetFloat("gold", gold);
		if (Inventory.Instance() != null) {
			Inventory.Instance().Refresh();
		}
	}

	/// <summary>
	/// Gold bought while a round runs joins seat 0's gold and its score label.
	/// </summary>
	public static void AddGold (float added) {
		if (instance == null) {
			return;
		}
		gold += added;
		Player.allPlayersScore[0].text = gold.ToString("n0");
	}

	public static void ResetVariable () {
		currentPrize = 0;
		gold = PlayerPrefs.GetFloat("gold", 0);
	}
}
