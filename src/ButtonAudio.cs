/*
 * Plays this object's AudioSource whenever PlaySound is called.
 */
using UnityEngine;

public class ButtonAudio : MonoBehaviour {
	public void PlaySound(){
		GetComponent<AudioSource>().Play();
	}
}
