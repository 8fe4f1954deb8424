/*
 * Runs an internet check when the guest button is clicked and shows the handheld activity
 * indicator while it runs. The attached InternetChecker reports checking, available or unavailable
 * through its event. Both final states only stop the indicator and reset the checking flag, so the
 * next check can start it again.
 */
using UnityEngine;

public class NetworkManager : MonoBehaviour {
	private InternetChecker internetChecker;
	/// <summary>
	/// Keeps the indicator from being started again on repeated CHECKING events.
	/// </summary>
	bool checking;

	// Use this for initialization
	void Start () {
		internetChecker = GetComponent<InternetChecker>();
		internetChecker.OnInternetCheckerStatus += new InternetChecker.InternetCheckerStatusHandler(onInternetCheckerStatusHandler);
	}

    public void onGuestClicked() {
        internetChecker.checkInternetConnectivity();
    }

    //Check internet status
    private void onInternetCheckerStatusHandler(System.Object sender, InternetCheckerArgs e)
    {
		switch (e.EventType) {
		case INTERNET_STATUS.CHECKING:
			onCheckingInternet ();
			break;
		case INTERNET_STATUS.INTERNET_AVAILABLE:
            onGuestLogin();
			break;
		case INTERNET_STATUS.INTERNET_UNAVAILABLE:
			onNoInternetAlert ();
			break;
		}
	}

	private void onCheckingInternet () {
        Debug.Log("Checking Internet");
		if (!checking) {
			Handheld.StartActivityIndicator();
			checking = true;
		}
	}

	private void onGuestLogin () {
		Debug.Log ("Internet Available");
		Handheld.StopActivityIndicator ();
		checking = false;
	}

	private void onNoInternetAlert () {
		Debug.Log ("NoInternet");
		Handheld.StopActivityIndicator ();
		checking = false;
	}
}
