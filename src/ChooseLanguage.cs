using UnityEngine;

/// <summary>
/// Malay wins when both flags are set. Global._EN is rewritten every frame, so inspector changes
/// apply while running.
/// </summary>
public class ChooseLanguage : MonoBehaviour {

	public bool Language_BM;
	public bool Language_EN;
	// Use this for initialization
	
	void Awake(){
		if(Language_BM == true){
			Language_EN = false;
			Global._EN = false;
			}
		else{
			Language_BM = false;
			Global._EN = true;
			}
	}

	// Update is called once per frame
	void Update () {
		if(Language_BM == true){
			Global._EN = false;
			Language_EN = false;
			}
		else{
			Global._EN = true;
			Language_BM = false;
      		}
	}
}
