/*
 * Scales its object to scaleTo when it starts. A "complete" call scales it to scaleBack after
 * scaleBackTimeDelay and then deactivates it; "progress" and any other state leave it as it is.
 */
using UnityEngine;

public class PopUp : MonoBehaviour {

    public Vector3 scaleTo;
    public float scaleToTime;

    public Vector3 scaleBack;
    public float scaleBackTime;
    public float scaleBackTimeDelay;

    void Start()
    {
        iTween.ScaleTo(gameObject, scaleTo, scaleToTime);
    }

    public void ScaleBackToOri(string state)
    {
        switch (state)
        {
            case "progress":
                break;

            case "complete":
                iTween.ScaleTo(gameObject,
                    iTween.Hash(
                        "scale", scaleBack,
                        "time", scaleBackTime,
                        "delay", scaleBackTimeDelay,
                        "oncomplete", "DisablePopUp"
                        )
                    );
                break;
        }
    }

    /// <summary>
    /// iTween calls this by name through oncomplete, so renaming it stops the popup from hiding.
    /// </summary>
    void DisablePopUp()
    {
        gameObject.SetActive(false);
    }

}
