/*
 * Switches a UI Text between the English text set in the editor and a Malay string, moving it to a
 * matching anchored position. This happens once at Start, based on Global._EN.
 */
using UnityEngine;
using UnityEngine.UI;

public class LanguageSetting : MonoBehaviour
{
	public string Malay_1;
	public string Malay_2;
	public float malay_posX;
	public float malay_posY;

    public float eng_posX;
    public float eng_posY;
	
    private string English;
    private RectTransform objectTransform;

	private Text text;

	void Start ()
	{
		text     	    = GetComponent<Text>();

        objectTransform = gameObject.GetComponent<RectTransform>();
        // The position set in the editor is taken as the English position, replacing any inspector
        // values in eng_posX and eng_posY.
        eng_posX        = objectTransform.anchoredPosition.x;
        eng_posY        = objectTransform.anchoredPosition.y;

        // Keeps the text set in the editor as the English string before it can be replaced.
        English 	    = text.text;

		if(Global._EN == true){
			text.text = English;
            objectTransform.anchoredPosition = new UnityEngine.Vector2(eng_posX, eng_posY);
			}
		else{
			text.text = Malay_1;
            objectTransform.anchoredPosition = new UnityEngine.Vector2(malay_posX, malay_posY);
			}
	}
}
