using UnityEngine;

/// <summary>
/// Facebook: the login button signs in and routes on as a guest login does; the share button
/// posts the winning text that ShareCopyButton set.
/// </summary>
public class FbSetup : MonoBehaviour {

	public string winningString = string.Empty;

	private static FbSetup fbSetup;

	void Awake () {
		if (fbSetup != null && fbSetup != this) {
			Destroy(gameObject);
			return;
		}
		fbSetup = this;
		DontDestroyOnLoad(gameObject);
		SPFacebook.instance.OnAuthCompleteAction += OnLoggedIn;
	}

	void OnDestroy () {
		if (fbSetup == this) {
			SPFacebook.instance.OnAuthCompleteAction -= OnLoggedIn;
		}
	}

	public static FbSetup Instance () {
		return fbSetup;
	}

	public void Login () {
		SPFacebook.instance.Login();
	}

	void OnLoggedIn () {
		mainmenu.FBLoadLevel();
	}

	public void Share () {
		SPFacebook.instance.PostWithAuthCheck(winningString);
	}
}
