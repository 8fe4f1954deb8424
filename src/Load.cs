/*
 * Persistent scene router and sync point for category unlocks. One instance survives scene loads
 * and sets single-player defaults at startup. CheckLoadScene later picks the next scene from the
 * saved avatar, the daily-bonus state and, for guests, the saved account id. submitCategory and
 * retrieveCurrentMemberCategory exchange unlock keys with the member service, for non-guest logins
 * only. The retrieve callback writes server values into PlayerPrefs before pushing back what the
 * server lacks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using SelviNia;

public class Load : MonoBehaviour {

	private static Load loadManager;

	private AsyncOperation async;

	public bool dataLoaded;

	/// <summary>
	/// When ticked in the inspector, Awake wipes every PlayerPrefs key on startup.
	/// </summary>
	public bool clear_Player_Pref;

	void Awake()
    {
		// Later copies return before the wipe, so it runs only for the surviving instance.
		if( loadManager != null && loadManager != this)
		{
			Destroy(this.gameObject);
			return;
		}
        else
        {
			loadManager = this;
			DontDestroyOnLoad(gameObject);
		}

		if (clear_Player_Pref) {
			PlayerPrefs.DeleteAll();	
		}
	}

	// Use this for initialization
	void Start () {
		// Startup defaults: single player against the AI with totalPlayers 2, copied into
		// nameselect.
		AI.singlePlayer = true; // Default when start
		mainmenu.totalPlayers = 2;
		mainmenu.playermenu = true;
		nameselect.numberPlayers = mainmenu.totalPlayers;
		Debug.Log ("Single Player " + AI.singlePlayer);
	}

    //Load game scene from Menu scene
    public void LoadGameScene()
    {
        StartCoroutine("LoadingGameScene");
    }

    IEnumerator LoadingGameScene()
    {
        // The loading scene loads synchronously first. After one frame the game scene loads in the
        // background and replaces it.
        Application.LoadLevel("LoadingScene");
        yield return null;

        async = Application.LoadLevelAsync("wheeloffortune");
        yield return async;
        Debug.Log("Loading complete");
    }
    
    //Check if successfully create a static object
    public static Load Instance()
    {
        return loadManager;
    }

    /// <summary>
    /// All three actions share one routing. If the bonus was already spun (1) and an avatar exists,
    /// the avatar and name are restored and the category screen loads. With no avatar, avatar
    /// selection loads. Otherwise a bonus state of 0 or -1 goes to the play menu. Any other stored
    /// bonus value loads nothing.
    /// </summary>
    public void CheckLoadScene(string action)
    {
        switch (action)
        {
            case "FBLogin":
                if (CheckIfDailyBonusSpinned() == 1 && !CheckIfHasAvatar().Equals(string.Empty)) {
			        AvatarNavigation.selectedAvatar = CheckIfHasAvatar();
                    nameselect.player1_name = PlayerPrefs.GetString("name");
			        Application.LoadLevel("CategoryScene");
		        } else if(CheckIfHasAvatar().Equals(string.Empty)) {
                    Application.LoadLevel("AvatarScene");
                } else if (CheckIfDailyBonusSpinned() == 0 || CheckIfDailyBonusSpinned() == -1) {
                    Application.LoadLevel("PlayMenu");
                }
                break;
            case "PlayAsGuest":
                // A guest with no saved account id, which is empty after LogOut, is sent back to
                // the main menu first.
                string aaid = PlayerPrefs.GetString("AAID", string.Empty);
                if (aaid.Equals(string.Empty))
                    Application.LoadLevel("mainmenu");
                else if (CheckIfDailyBonusSpinned() == 1 && !CheckIfHasAvatar().Equals(string.Empty)) {
                    AvatarNavigation.selectedAvatar = CheckIfHasAvatar();
                    nameselect.player1_name = PlayerPrefs.GetString("name");
                    Application.LoadLevel("CategoryScene");
                }
                else if (CheckIfHasAvatar().Equals(string.Empty))
                {
                    Application.LoadLevel("AvatarScene");
                }
                else if (CheckIfDailyBonusSpinned() == 0 || CheckIfDailyBonusSpinned() == -1)
                {
                    Application.LoadLevel("PlayMenu");
                }
                break;
            case "CheckScene":
                if (CheckIfDailyBonusSpinned() == 1 && !CheckIfHasAvatar().Equals(string.Empty))
                {
                    AvatarNavigation.selectedAvatar = CheckIfHasAvatar();
                    nameselect.player1_name = PlayerPrefs.GetString("name");
                    Application.LoadLevel("CategoryScene");
                }
                else if (CheckIfHasAvatar().Equals(string.Empty))
                {
                    Application.LoadLevel("AvatarScene");
                }
                else if (CheckIfDailyBonusSpinned() == 0 || CheckIfDailyBonusSpinned() == -1)
                {
                    Application.LoadLevel("PlayMenu");
                }
                break;
        }
    }

    /// <summary>
    /// Each call may write prefs. With no saved sysTime or no bonus key, the state becomes 0.
    /// Otherwise, once at least one whole day has passed since sysTime, it resets to 0 for a new
    /// spin; diff.Days counts full 24-hour spans, so 30 hours gives 1. The stored value is
    /// returned.
    /// </summary>
    private int CheckIfDailyBonusSpinned()
    {
        Debug.Log("Daily Bonus Spinned " + PlayerPrefs.GetInt("DailyBonusSpinned", -1));
        if (string.Equals(PlayerPrefs.GetString("sysTime", string.Empty), string.Empty) || PlayerPrefs.GetInt("DailyBonusSpinned", -1) == -1)
        {
            PlayerPrefs.SetInt("DailyBonusSpinned", 0);
        } else {
            // Convert.ToDateTime parses using the current culture's date format.
            System.DateTime savedTime = System.Convert.ToDateTime(PlayerPrefs.GetString("sysTime"));
            System.TimeSpan diff = System.DateTime.Now.Subtract(savedTime);
            Debug.Log("Different " + diff.Days);
            if(diff.Days > 0) {
                Debug.Log("Gain Spin");
                PlayerPrefs.SetInt("DailyBonusSpinned", 0);
            }
        }
        return PlayerPrefs.GetInt("DailyBonusSpinned", -1);
    }

    private string CheckIfHasAvatar()
    {
        // An empty string means no avatar has been chosen yet.
        return PlayerPrefs.GetString("playerAvatar", string.Empty);
    }

	public void LoadAvatarScene() {
		Application.LoadLevel ("AvatarScene");
	}

	public bool IsAAorFbLogin() {
		// Works out to (member login or Facebook login) and not a guest login, so guests never
		// sync categories.
		if(((DrabeRa.Instance.isLoggedIn() && !DrabeRa.Instance.isGuestLogin()) || SPFacebook.instance.IsLoggedIn && !DrabeRa.Instance.isGuestLogin())) {
			return true;
		} else {
			return false;
		}
	}

	public void submitCategory(Dictionary<string, string> list) {
		if (!IsAAorFbLogin ()) {
			return;
		}
		
		// An empty dictionary is not sent.
		if (list.Count > 0) {
			DrabeRa.Instance.submitMemberCategoryStatus ("com.drabera.theamazingwheeluk", list, new DrabeRaDelegate (submitCategoryCallback));
		}
	}

	public void submitCategoryCallback(AAResult result)
	{
		if (result != null)
		{
			if(result.value["Status"].ToString().Equals ("Success")){
				Debug.Log("submitCategoryStatusCallback  Success");
			}
			else{
				Debug.Log("submitCategoryStatusCallback failed" + result.value["Error"].ToString());
			}
		}
	}

	public void retrieveCurrentMemberCategory() {
		if (!IsAAorFbLogin ()) {
			return;
		}

		DrabeRa.Instance.retrieveMemberCategoryStatus ("com.drabera.theamazingwheeluk", new DrabeRaDelegate (retrieveCurrentMemberCategoryCallBack));
	}

	public void retrieveCurrentMemberCategoryCallBack(AAResult result)	{
		if (result != null) {
			if (result.value ["Status"].ToString().Equals ("Success")) {
				Debug.Log ("retrieveCategoryCallback  Success");
				if(result.value["MemberCategory"] != null){
					// Each record's category is used as the prefs key, and its unlockedvalue is
					// parsed as an int. int.Parse throws on a non-numeric value, which stops the
					// loop.
					RecordMemberCategory memberCategory = (RecordMemberCategory)result.value["MemberCategory"];
                    if (memberCategory.record != null)
                    {
                        List<MemberCategory> list = memberCategory.record;
                        for (int i = 0; i < list.Count; i++)
                        {
                            PlayerPrefs.SetInt(list[i].category, int.Parse(list[i].unlockedvalue));
                        }
                        if (Application.loadedLevelName.Equals("CategoryScene"))
                        {
                            CategoryManager.Instance().RefreshCategory(list);
                        }
                        // After the server values are applied, sends back what
                        // CategoryManager.GetRemainingUnlockedCategory returns for that list.
                        submitCategory(CategoryManager.GetRemainingUnlockedCategory(list));
                    }
				}
			} else{
				Debug.Log("retrieveCatCallback failed" + result.value["Error"].ToString());
				// A member with no server record gets the local unlocked categories uploaded
				// instead.
				if(result.value["Error"].ToString().Equals ("No record found for this member")) {
					submitCategory(CategoryManager.GetUnlockedCategory());
				}
			}
		}
	}
}
