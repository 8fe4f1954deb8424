/*
 * Static helpers that make a named scene object clickable or not by switching its 2D collider. The
 * sprite is tinted white when enabled and translucent grey when disabled, and isEnable reports the
 * collider's state.
 */
using UnityEngine;

public class SetClickable : MonoBehaviour {

    public static Color disabled_color = new Color(0.4f, 0.4f, 0.4f, 0.5f);

	public static void Enable (string ObjectName){
		// GameObject.Find only finds active objects, so the name must match one.
		GameObject ObjEnabled = GameObject.Find(ObjectName);
		ObjEnabled.GetComponent<Collider2D>().enabled	= true;
		ObjEnabled.GetComponent<SpriteRenderer>().color = Color.white;
	}

	public static void Disable(string ObjectName)
	{
		GameObject	ObjDisabled	=GameObject.Find(ObjectName);
		ObjDisabled.GetComponent<Collider2D>().enabled	= false;  
		ObjDisabled.GetComponent<SpriteRenderer>().color = disabled_color;
	}
	
	public static bool isEnable(string ObjectName)
	{
		GameObject	ObjChecked	=GameObject.Find(ObjectName);
		return ObjChecked.GetComponent<Collider2D>().isActiveAndEnabled;			
	}
}
