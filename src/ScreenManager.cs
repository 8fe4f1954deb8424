/*
 * Adjusts the layout to the screen's height-to-width ratio when the category scene loads. Start
 * runs only the Android adjustment, which raises the win/lose indicator by 12 world units when the
 * ratio is below 0.6. A separate iOS routine, for ratios of 0.75 or more, rescales the option
 * panel, the wheel and the daily bonus panel and sets fixed hinge anchors for their pointers.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScreenManager : MonoBehaviour 
{
	public Transform optionPanel;
	public Transform wheel;
	public Transform dailyBonusPanel;
	public GameObject pointer;
	public GameObject dailyBonusPointer;
	public Transform winLoseIndication;

	public float ratio;

	// Use this for initialization
	void Start () 
	{
		Debug.Log("Android Platform");
		if (Application.loadedLevelName.Equals("CategoryScene"))
		{
			AndroidAdjustSize();
		}
	}

	void IOSAdjustSize()
	{
		float width  = Screen.width;
		float height = Screen.height;
		// Height over width, so a 1920x1080 landscape screen gives 0.5625 and a 1024x768 screen
		// gives 0.75.
		ratio = height / width;
		
		Debug.Log("Screen ratio: "+ Screen.height+ " "+ Screen.width+ " "+ ratio.ToString());
		if(ratio >= 0.75)
		{
			Debug.Log("16:9");
			Vector3 pos = optionPanel.localScale;
			pos.x = 0.54f;
			pos.y = 0.54f;
			optionPanel.localScale  = pos;

			if (wheel != null)
			{
				pos = wheel.localScale;
				pos.x = 0.95f;
				pos.y = 0.95f;
				wheel.localScale  = pos;

				pointer.GetComponent<HingeJoint2D>().connectedAnchor = new Vector2(-5.56675f, 2.77685f);
			}

			if (dailyBonusPanel != null)
			{
				pos = dailyBonusPanel.localScale;
				pos.x = 0.92f;
				pos.y = 0.92f;
				dailyBonusPanel.localScale  = pos;
				dailyBonusPointer.GetComponent<HingeJoint2D>().connectedAnchor = new Vector2(3.332925f, 3.486203f);
			}
		}
	}

	void AndroidAdjustSize()
	{
		float width  = Screen.width;
		float height = Screen.height;
		ratio = height / width;
		
		Debug.Log("Screen ratio: "+ Screen.height+ " "+ Screen.width+ " "+ ratio.ToString());
		if(ratio < 0.6)
		{
			winLoseIndication.position = new Vector3(winLoseIndication.position.x, winLoseIndication.position.y + 12, winLoseIndication.position.z);
		}
	}
}
