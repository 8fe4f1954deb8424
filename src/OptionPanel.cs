/*
 * Toggles three panels (settings, purchases, leaderboard) and pauses the wheel game while one is
 * open. Each public opener routes to OpenPanel, which shows the requested panel and hides the
 * other two, or hides it if it was already showing. When a panel opens in the wheeloffortune
 * scene, btnStatus snapshots which of the four action buttons were enabled into static flags, and
 * PauseGame disables all four. On close, PauseGame re-enables only the buttons that were on.
 * checkBtnStatus guards the snapshot so it is taken once per pause and cleared on close.
 */
using UnityEngine;

public class OptionPanel : MonoBehaviour
{

    public GameObject settingPanel, iapPanel, leaderboardPanel;
    /// <summary>
    /// Static, so the snapshot is shared by every OptionPanel instance; checkBtnStatus is true from
    /// a snapshot until the next close.
    /// </summary>
    private static bool solveBtnEnabled = false, spinBtnEnabled = false, vowelBtnEnabled = false, enterBtnEnabled = false, checkBtnStatus = false;

    public void OpenSettingPanel()
    {
        OpenPanel("setting");
    }

    public void OpenIAPPanel()
    {
        OpenPanel("IAP");
    }

    public void OpenLeaderBoardPanel()
    {
        OpenPanel("leader");
    }

    private void OpenPanel(string panelName)
    {
        switch (panelName)
        {
            case "setting":
                if (!settingPanel.activeInHierarchy)
                {
                    settingPanel.SetActive(true);
					if(AudioListener.volume == 0) { GameObject volumeBtn = GameObject.Find("MusicButton").transform.GetChild(1).gameObject;
						volumeBtn.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load("Volume/0", typeof(Sprite)) as Sprite;
					}
                    iapPanel.SetActive(false);
                    leaderboardPanel.SetActive(false);
                    // Switching straight from one open panel to another leaves checkBtnStatus
                    // true, so the snapshot is not retaken while the buttons are already disabled;
                    // retaking it then would record all four as off, and none would come back on
                    // close.
                    if (!checkBtnStatus)
                    {
						btnStatus();
                    }
                    PauseGame(true);
                }
                else
                {
                    settingPanel.SetActive(false);
                    PauseGame(false);

                }
                break;

            case "IAP":
                if (!iapPanel.activeInHierarchy)
                {
                    iapPanel.SetActive(true);
                    settingPanel.SetActive(false);
                    leaderboardPanel.SetActive(false);
                    if (!checkBtnStatus)
                    {
						btnStatus();
                    }
                    PauseGame(true);
                }
                else
                {
                    iapPanel.SetActive(false);
                    PauseGame(false);
                }
                break;

            case "leader":
                if (!leaderboardPanel.activeInHierarchy)
                {
                    leaderboardPanel.SetActive(true);
                    settingPanel.SetActive(false);
                    iapPanel.SetActive(false);
                    if (!checkBtnStatus)
                    {
						btnStatus();
                    }
                    PauseGame(true);
                }
                else
                {
                    leaderboardPanel.SetActive(false);
                    PauseGame(false);
                }
                break;
        }
    }

    void btnStatus()
    {
        
        // Outside the wheeloffortune scene nothing is recorded and checkBtnStatus stays false,
        // matching PauseGame, which also does nothing there.
        if(Application.loadedLevelName.Equals("wheeloffortune"))
        {
            checkBtnStatus = true;
            solveBtnEnabled = SetClickable.isEnable("Solve");
            spinBtnEnabled = SetClickable.isEnable("Spin");
            vowelBtnEnabled = SetClickable.isEnable("BuyVowel");
            enterBtnEnabled = SetClickable.isEnable("Enter");
        }   
    }
    void PauseGame(bool flag)
    {
		if (Application.loadedLevelName.Equals("wheeloffortune"))
        {
            if (flag)
            {
                SetClickable.Disable("Spin");
                SetClickable.Disable("Solve");
                SetClickable.Disable("Enter");
                SetClickable.Disable("BuyVowel");
            }
            else
            {
                // Only buttons recorded as enabled come back; for example, if Spin was on and
                // Solve off when the panel opened, closing re-enables Spin alone.
                checkBtnStatus = false;
                if (spinBtnEnabled)
                {
                    SetClickable.Enable("Spin");
                }
                if (solveBtnEnabled)
                {
                    SetClickable.Enable("Solve");
                }
                if (enterBtnEnabled)
                {
                    SetClickable.Enable("Enter");
                }
                if (vowelBtnEnabled)
                {
                    SetClickable.Enable("BuyVowel");
                }
            }
        }
    }

}
