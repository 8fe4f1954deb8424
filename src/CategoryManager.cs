using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

using SelviNia;

/// <summary>
/// The category scene: the 15 levels in the order of the names in Category.cs, each unlocked from
/// PlayerPrefs "&lt;index&gt;Unlock" (the first is free), and the unlock and buy-coins pop-ups that
/// Navigation opens.
/// </summary>
public class CategoryManager : MonoBehaviour {

	public static readonly string[] categoryNames = {
		"City", "Slang", "Royals",
		"Food", "Magazine", "Football Club",
		"Movies", "Celebrity", "Cultural Icon",
		"Brands", "Castle", "Tourist Attraction",
		"Museum & Gallery", "Beaches", "MEPs"
	};

	// Coins to unlock each level; the first is free.
	public static readonly float[] unlockCost = {
		0, 5000, 10000,
		20000, 30000, 40000,
		60000, 80000, 100000,
		150000, 200000, 250000,
		350000, 450000, 550000
	};

	public List<Level> levelCategory = new List<Level>();
	public GameObject unlockPopUp;
	public GameObject buyCoinsPopUp;
	public Text pointToUnlock;
	public Text pointToUnlock2;

	private static CategoryManager categoryManager;

	void Awake () {
		categoryManager = this;
		for (int i = 0; i < categoryNames.Length; i++) {
			levelCategory.Add(new Level(categoryNames[i], i + 1, IsUnlocked(i) ? 1 : 0, unlockCost[i]));
		}
	}

	void Start () {
		GameObject.Find("AdmobManager").GetComponent<GoogleMobileAdsManager>().RequestInterstitial_cat();
		Load.Instance().retrieveCurrentMemberCategory();
	}

	public static CategoryManager Instance () {
		return categoryManager;
	}

	static bool IsUnlocked (int index) {
		return PlayerPrefs.GetInt(index + "Unlock", index == 0 ? 1 : 0) == 1;
	}

	/// <summary>
	/// The unlock pop-up's confirm: pays for level Navigation.index, unlocks and saves it, and
	/// submits it to the server.
	/// </summary>
	public void ConfirmUnlock () {
		int index = Navigation.index;
		Level level = levelCategory[index];
		PlayerPrefs.SetFloat("gold", PlayerPrefs.GetFloat("gold") - level.pointsToUnlocked);
		level.unlocked = 1;
		PlayerPrefs.SetInt(index + "Unlock", 1);
		Load.Instance().submitCategory(new Dictionary<string, string> { { index + "Unlock", "1" } });
		unlockPopUp.SetActive(false);
		if (Inventory.Instance() != null) {
			Inventory.Instance().Refresh();
		}
	}

	public void UnlockAllLevel () {
		foreach (Level level in levelCategory) {
			level.unlocked = 1;
		}
	}

	public void RefreshCategory (List<MemberCategory> list) {
		foreach (MemberCategory row in list) {
			int index;
			if (row.category.EndsWith("Unlock") && int.TryParse(row.category.Replace("Unlock", ""), out index) && index < levelCategory.Count) {
				levelCategory[index].unlocked = int.Parse(row.unlockedvalue);
			}
		}
	}

	public static Dictionary<string, string> GetUnlockedCategory () {
		Dictionary<string, string> unlocked = new Dictionary<string, string>();
		for (int i = 0; i < categoryNames.Length; i++) {
			if (IsUnlocked(i)) {
				unlocked.Add(i + "Unlock", "1");
			}
		}
		return unlocked;
	}

	/// <summary>
	/// The levels unlocked here that the server's list lacks.
	/// </summary>
	public static Dictionary<string, string> GetRemainingUnlockedCategory (List<MemberCategory> list) {
		Dictionary<string, string> remaining = GetUnlockedCategory();
		foreach (MemberCategory row in list) {
			remaining.Remove(row.category);
		}
		return remaining;
	}
}
