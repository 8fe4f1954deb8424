/*
 * Keeps the player's gold, shields and level unlocks in PlayerPrefs and runs in-app purchases
 * through Unibiller, as one object that survives scene loads. A purchase starts in InitPurchase,
 * which marks a purchase as pending and asks the attached InternetChecker for connectivity. The
 * checker's status event then shows a spinner, starts the store purchase for the stored product
 * id, or shows the network panel. Store callbacks grant rewards by product id, finish any pending
 * "shield" action and clear the pending flag. Gold and shield grants raise OnRefreshed so
 * listeners can redraw.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Inventory : MonoBehaviour {

	public Text goldText;

	/// <summary>
	/// Gold balance as it was just before the most recent AddGold added to it.
	/// </summary>
	public float oldGold;

	private int selectedItemIndex;

	public delegate void RefreshAction();
	/// <summary>
	/// Raised after gold or shield grants and by Refresh. It is null when nobody has subscribed, so
	/// each raise checks for null first.
	/// </summary>
	public static event RefreshAction OnRefreshed;

	/// <summary>
	/// Product id of the pending purchase, shared statically. InitPurchase sets it, and
	/// onPurchaseItem reads it once the connectivity check succeeds.
	/// </summary>
	static string item = string.Empty;

	private PurchasableItem[] items;

	/// <summary>
	/// The single surviving instance. Awake sets it and destroys any later copy.
	/// </summary>
	private static Inventory inventory;

	private InternetChecker internetChecker;

	/// <summary>
	/// True while the activity indicator is shown, so repeated CHECKING events start it only once.
	/// </summary>
	bool checking;

	/// <summary>
	/// Blocks a second purchase while one is pending. InitPurchase sets it; it is cleared on
	/// completion, cancellation, failure or no connectivity.
	/// </summary>
	bool iapPress;

	/// <summary>
	/// Follow-up to run after a purchase completes. Only "shield" is acted on, in onPurchased.
	/// </summary>
	public string action = string.Empty;

	void Awake() {
		// A second Inventory arriving with a new scene destroys itself, so the first one keeps its
		// store subscriptions and stays in charge.
		if (inventory != null && inventory != this) {
			Destroy (gameObject);
		} else {
			inventory = this;
			DontDestroyOnLoad(gameObject);	
		}
	}

    //Check if successfully create a static object
    public static Inventory Instance()
    {
        return inventory;
    }

	public void AddGold(float newGold) {
		// Example: with 1000 stored and newGold 150000, oldGold becomes 1000 and the stored total
		// 151000. The key reads as 0 on first use.
		oldGold = PlayerPrefs.GetFloat ("gold", 0);
		PlayerPrefs.SetFloat ("gold", PlayerPrefs.GetFloat ("gold", 0) + newGold);
		// GameUI is given the added amount, not the new total.
		GameUI.AddGold (newGold);
		if (OnRefreshed != null) {
			OnRefreshed();
		}
	}

	public void AddShield(int shieldCount) {
		// Adds to the stored count; a missing key reads as 0.
		PlayerPrefs.SetInt("shield", PlayerPrefs.GetInt("shield") + shieldCount);
		if (OnRefreshed != null) {
			OnRefreshed();
		}
	}

	public void MinusShield() {
		// Never drops below zero: with 0 stored, -1 is clamped back to 0. No refresh event is
		// raised here.
		int currentShield = PlayerPrefs.GetInt ("shield", 0) - 1;

		if (currentShield < 0) {
			PlayerPrefs.SetInt ("shield", 0);
		} else {
			PlayerPrefs.SetInt ("shield", currentShield);
		}
	}

	public void UnlockAllLevel() {
		// Sets all fifteen unlock keys, 0Unlock to 14Unlock, locally. It then builds the same keys
		// with value "1" and sends them to the server through Load.submitCategory, which skips
		// guests.
		Dictionary<string, string> unlockList = new Dictionary<string, string> ();
		PlayerPrefs.SetInt ("0Unlock", 1);
		PlayerPrefs.SetInt ("1Unlock", 1);
		PlayerPrefs.SetInt ("2Unlock", 1);
		PlayerPrefs.SetInt ("3Unlock", 1);
		PlayerPrefs.SetInt ("4Unlock", 1);
		PlayerPrefs.SetInt ("5Unlock", 1);
		PlayerPrefs.SetInt ("6Unlock", 1);
		PlayerPrefs.SetInt ("7Unlock", 1);
		PlayerPrefs.SetInt ("8Unlock", 1);
		PlayerPrefs.SetInt ("9Unlock", 1);
		PlayerPrefs.SetInt ("10Unlock", 1);
		PlayerPrefs.SetInt ("11Unlock", 1);
		PlayerPrefs.SetInt ("12Unlock", 1);
		PlayerPrefs.SetInt ("13Unlock", 1);
		PlayerPrefs.SetInt ("14Unlock", 1);

		for (int i = 0; i < 15; i++) {
			unlockList.Add(i + "Unlock", "1");
		}
		Load.Instance ().submitCategory (unlockList);
        // The CategoryManager is told to redraw the unlocks only when the category scene is open.
        if (Application.loadedLevelName == "CategoryScene")
        {
            CategoryManager.Instance().UnlockAllLevel();
        }
	}

	public void InitPurchase(string items) {
        Debug.Log("Before purchase press " + iapPress);
        // Reads and writes the flag on the singleton, so presses routed through any instance share
        // one guard.
        if (!Instance().iapPress)
        {
            Instance().iapPress = true;
            Debug.Log("PurchasePress " + iapPress);
            // The connectivity result arrives through onInternetCheckerStatusHandler, which starts
            // the purchase using item.
            Instance().internetChecker.checkInternetConnectivity();
            item = items;
        }
	}

	public void RestorePurchase() {
		// Restore results come back through onTransactionsRestored.
		Unibiller.restoreTransactions ();
	}

    public void SetAction(string act)
    {
        Instance().action = act;
    }

	// Use this for initialization
	void Start () {
		// InternetChecker must sit on the same GameObject, because its status event drives the
		// purchase flow.
		internetChecker = GetComponent<InternetChecker>();
		internetChecker.OnInternetCheckerStatus += new InternetChecker.InternetCheckerStatusHandler(onInternetCheckerStatusHandler);

        //Load the unibill inventory file and begin initialisation.
		if (Resources.Load("unibillInventory.json") == null){
    	Debug.LogError("You must define your purchasable inventory within the inventory editor!");
		gameObject.SetActive(false);

		}
        
        
		else {
            // Handlers are attached before Initialise so the ready event and early callbacks are
            // caught. OnDisable detaches these six.
            Unibiller.onBillerReady += onBillerReady;
            Unibiller.onTransactionsRestored += onTransactionsRestored;
            Unibiller.onPurchaseCancelled += onCancelled;
            Unibiller.onPurchaseFailed += onFailed;
            Unibiller.onPurchaseCompleteEvent += onPurchased;
            Unibiller.onPurchaseDeferred += onDeferred;

        Unibiller.onDownloadProgressedEvent += (item, progress)=>
        {
            Debug.Log(item + " " + progress);
        };

        Unibiller.onDownloadFailedEvent += (arg1, arg2) =>
        {
            Debug.LogError(arg2);
        };

        // After content downloads, each file's name is logged, and text files under 10000 bytes
        // are printed in full.
        Unibiller.onDownloadCompletedEventString += (obj, dir)=>
        {
            Debug.Log("Completed download: " + obj);
            var info = new DirectoryInfo(dir);
            foreach (var f in info.GetFiles())
            {
                Debug.Log(f.Name);
                if(f.Name.EndsWith("txt") && f.Length < 10000)
                {
                    Debug.Log(Unibill.Impl.Util.ReadAllText(f.FullName));
                }
            }
        };

            Unibiller.Initialise();
		}
	}

	void OnDisable() {
		Unibiller.onBillerReady -= onBillerReady;
		Unibiller.onTransactionsRestored -= onTransactionsRestored;
		Unibiller.onPurchaseCancelled -= onCancelled;
		Unibiller.onPurchaseFailed -= onFailed;
		Unibiller.onPurchaseCompleteEvent -= onPurchased;
		Unibiller.onPurchaseDeferred -= onDeferred;
	}

	private void onBillerReady(UnibillState state) {
		Debug.Log("onBillerReady:" + state);
	}

	private void onTransactionsRestored (bool success) {
		Debug.Log("Transactions restored.");
	}	

	private void onPurchased(PurchaseEvent e) {
		Debug.Log("Purchase OK: " + e.PurchasedItem.Id);
		Debug.Log ("Receipt: " + e.Receipt);
		Debug.Log(string.Format("{0} has now been purchased {1} times.", e.PurchasedItem.name, Unibiller.GetPurchaseCount(e.PurchasedItem)));

        // Rewards by product id: the single shield gives 1, the five-pack 5, and the gold tiers
        // 10000, 150000, 500000 and 1000000. The package gives 10 shields, 1000000 gold and every
        // level. Unknown ids grant nothing.
        switch (e.PurchasedItem.Id)
        {
            case "com.drabera.amazingwheeluk.shield":
                Debug.Log("Buy Shield");
                AddShield(1);
                break;
            case "com.drabera.amazingwheeluk.shieldx5":
                AddShield(5);
                break;
            case "com.drabera.amazingwheeluk.goldtier1":
                Debug.Log("Buy goldtier1");
                AddGold(10000);
                break;
            case "com.drabera.amazingwheeluk.goldtier2":
                Debug.Log("Buy goldtier2");
                AddGold(150000);
                break;
            case "com.drabera.amazingwheeluk.goldtier3":
                Debug.Log("Buy goldtier3");
                AddGold(500000);
                break;
            case "com.drabera.amazingwheeluk.goldtier4":
                Debug.Log("Buy goldtier4");
                AddGold(1000000);
                break;
            case "com.drabera.amazingwheeluk.package":
                Debug.Log("Buy package");
                AddShield(10);
                AddGold(1000000);
                UnlockAllLevel();
                break;
        }

        // A pending "shield" action runs after the reward: bankrupt handling runs, the action is
        // cleared and the buy-shield dialog is hidden. GameObject.Find only finds active objects,
        // so the dialog must be showing.
        switch (action)
        {
            case "shield":
                GameManager.Instance().Bankrupt();
                Instance().action = string.Empty;
                Debug.Log("Action " + Instance().action);
                GameObject.Find("BuyShieldDialog").SetActive(false);
                break;
        }
        // Cleared last so a new purchase can start.
        Instance().iapPress = false;
        Debug.Log("OnPurhasedComplete " + iapPress);
	}

	// Fires on purchase cancellation
	private void onCancelled (PurchasableItem item)
	{
        // Cancelling the shield product drops a pending "shield" action, so a later, unrelated
        // purchase does not trigger it.
        switch (item.Id)
        {
            case "com.drabera.amazingwheeluk.shield":
                if (Instance().action.Equals("shield"))
                {
                    Instance().action = string.Empty;
                }
                break;
        }
        Instance().iapPress = false;
	}

	// Fires on purchase deferral
	private void onDeferred (PurchasableItem item)
	{
        Debug.Log("Purchase deferred blud: " + item.Id);
	}

	// Fires on purchase failure
	private void onFailed (PurchasableItem item)
	{
        // As with cancellation, a failed shield purchase drops the pending "shield" action before
        // the guard is freed.
        switch (item.Id)
        {
            case "com.drabera.amazingwheeluk.shield":
                if (Instance().action.Equals("shield"))
                {
                    Instance().action = string.Empty;
                }
                break;
        }
        Instance().iapPress = false;
	}

	public void Refresh() {
		if (OnRefreshed != null) {
			OnRefreshed();
		}
	}

	public void Refresh(float t) {
		// Calls Refresh by name after t seconds through MonoBehaviour.Invoke.
		Invoke ("Refresh", t);
	}

	//Check internet status
	private void onInternetCheckerStatusHandler(System.Object sender, InternetCheckerArgs e)
	{
		// Maps the checker's three states to the spinner, the purchase or the no-connectivity
		// alert.
		switch (e.EventType) {
		case INTERNET_STATUS.CHECKING:
			onCheckingInternet ();
			break;
		case INTERNET_STATUS.INTERNET_AVAILABLE:
			onPurchaseItem ();
			break;
		case INTERNET_STATUS.INTERNET_UNAVAILABLE:
			onNoInternetAlert ();
			break;
		}
	}

	private void onCheckingInternet () {
		if (!checking) {
			Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
			Handheld.StartActivityIndicator();
			checking = true;
		}
	}

	private void onPurchaseItem () {
		Debug.Log ("Internet Available");
		Handheld.StopActivityIndicator ();
		checking = false;
		Debug.Log ("Purchase Pressed................. " + iapPress);
		// Starts the store purchase for the id that InitPurchase saved. The result comes back in
		// onPurchased, onCancelled, onFailed or onDeferred.
		Unibiller.initiatePurchase (item);
	}

	private void onNoInternetAlert () {
		Debug.Log ("No Internet");
		Debug.Log ("Action " + Instance().action);
		Handheld.StopActivityIndicator ();
		checking = false;
		Instance().iapPress = false;
		// With RequireReceiver, Unity logs an error if nothing on NetworkPanel has an Activate
		// method. Find also needs the panel to be active.
		GameObject.Find ("NetworkPanel").SendMessage ("Activate", SendMessageOptions.RequireReceiver);
	}
}
