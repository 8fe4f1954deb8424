using UnityEngine;

public class Shield : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		RefreshShieldCount();
	}

	void OnEnable()
	{
		// Subscribed only while enabled, so a counter enabled again catches up on what it missed.
		Inventory.OnRefreshed += RefreshShieldCount;
		RefreshShieldCount();
	}

	void OnDisable()
	{
		Inventory.OnRefreshed -= RefreshShieldCount;
	}

	void RefreshShieldCount()
	{
		// Objects tagged "score" show the count on a TextMesh; any other object needs a UI Text.
		if (this.gameObject.tag == "score")
		{
			this.GetComponent<TextMesh>().text = PlayerPrefs.GetInt("shield", 0).ToString();
		}
		else
		{
			this.GetComponent<UnityEngine.UI.Text>().text = PlayerPrefs.GetInt("shield", 0).ToString();
		}
	}
}
