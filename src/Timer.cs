using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The turn timer: counts timeLeft down to exactly 0 while enabled, and shows what is left on its
/// fill image. Pointer ends the turn when it reaches 0.
/// </summary>
public class Timer : MonoBehaviour {

	public static float timeGiven;
	public static float timeLeft;
	public static bool timerEnabled;

	public float secondsPerTurn = 15f;
	public Image timerImage;

	private static Timer timer;

	void Awake () {
		timer = this;
		timeGiven = secondsPerTurn;
		timeLeft = timeGiven;
		timerEnabled = true;
	}

	public static Timer Instance () {
		return timer;
	}

	void Update () {
		if (!timerEnabled) {
			return;
		}
		timeLeft -= Time.deltaTime;
		if (timeLeft < 0) {
			timeLeft = 0;
		}
		if (timerImage != null) {
			timerImage.fillAmount = timeLeft / timeGiven;
		}
	}

	public void ResetImage () {
		if (timerImage != null) {
			timerImage.fillAmount = 1;
		}
	}
}
