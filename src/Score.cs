/*
 * Shows the saved gold, formatted with n0, and submits it as a whole number to a Google Play
 * leaderboard on start and whenever Inventory.OnRefreshed fires while this component is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
public class Score : MonoBehaviour
{  
	string LEADERBOARD_ID = "YOUR_LEADERBOARD_ID";
	void Start() {
        // Update the leaderboard score
		SA_Singleton<GooglePlayManager>.instance.SubmitScoreById (LEADERBOARD_ID, (long)PlayerPrefs.GetFloat("gold"));
        Debug.Log("Updating the leaderboard score");
		GetComponent<Text>().text= PlayerPrefs.GetFloat("gold").ToString("n0");
    }
	void OnEnable()
	{
		Inventory.OnRefreshed += RefreshScore;
	}

	void OnDisable()
	{
		// Unsubscribing here keeps the static event from calling into a disabled or destroyed
		// component.
		Inventory.OnRefreshed -= RefreshScore;
	}

    public void RefreshScore()
    {
        // Update the leaderboard score
        SA_Singleton<GooglePlayManager>.instance.SubmitScoreById (LEADERBOARD_ID, (long)PlayerPrefs.GetFloat("gold"));
        Debug.Log("GPGS__Updating the leaderboard score");
		GetComponent<Text>().text= PlayerPrefs.GetFloat("gold").ToString("n0");
	}





}
