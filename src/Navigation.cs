/*
 * Handles taps on category items. It shows an interstitial ad, then checks the level's lock state
 * against saved gold through CategoryManager. It either opens an unlock or buy-coins popup, or
 * stores the chosen category and loads the game scene.
 */
using UnityEngine;
using System.Collections.Generic;

using SelviNia;

public class Navigation : MonoBehaviour {
    GoogleMobileAdsManager googleAds;
		public List<GameObject> itemsList = new List<GameObject> ();
		/// <summary>
		/// Last tapped item index, static so other scripts can read it. It is set even when the
		/// level turns out to be locked.
		/// </summary>
		public  static int index;
		private bool unlocked = false;

    public Navigation() { }

    void Awake()
    {
    }

			public void Clicked(int itemIndex) {
        googleAds = GameObject.Find("AdmobManager").GetComponent<GoogleMobileAdsManager>();
        // The ad is shown before the lock check, so it also appears for taps on locked levels.
        googleAds.ShowInterstitial_cat();
        Debug.Log("Admob______show interstitial for category");
			index = itemIndex;
			if (!CheckIfLevelEnable (itemIndex)) {
				return;
			}
			// The category name is the name of the GameObject at the same index in itemsList.
			Category.category = itemsList [itemIndex].name;
		
    Load.Instance().LoadGameScene();
}
    
    private bool CheckIfLevelEnable(int index) {
			// A locked level shows the unlock popup when gold covers its cost and the buy-coins
			// popup otherwise. Example: a cost of 5000 with 3000 gold opens buy-coins. Only an
			// unlocked level returns true.
			if (CategoryManager.Instance().levelCategory[index].unlocked == 0 && PlayerPrefs.GetFloat ("gold") >= CategoryManager.Instance().levelCategory[index].pointsToUnlocked) {
				CategoryManager.Instance().unlockPopUp.SetActive (true);
				CategoryManager.Instance().pointToUnlock.text = CategoryManager.Instance().levelCategory[index].pointsToUnlocked.ToString ();
				unlocked = false;
			} else if(CategoryManager.Instance().levelCategory[index].unlocked == 0 && PlayerPrefs.GetFloat ("gold") < CategoryManager.Instance().levelCategory[index].pointsToUnlocked) {
				CategoryManager.Instance().buyCoinsPopUp.SetActive (true);
				CategoryManager.Instance().pointToUnlock2.text = "This level require " + CategoryManager.Instance().levelCategory[index].pointsToUnlocked.ToString () + " coins to unlock";
				unlocked = false;
			} else {
				unlocked = true;
			}

			return unlocked;
		}
}
