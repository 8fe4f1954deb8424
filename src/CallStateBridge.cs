/*
 * Polls an Android Java plugin every frame for the call status. While a call is active, it pauses
 * audio and freezes time, each only if its flag is set, and restores both when the status is 0.
 * Start registers this object's name and OnCallStateChanged, which only logs, as the plugin's
 * callback.
 */
using UnityEngine;

public class CallStateBridge : MonoBehaviour {
	AndroidJavaObject jc = null;
	
	public bool needPauseGame = false;
	public bool needPauseAudio = false;
	
	void Start () {
		// Attaches the current thread to the JVM before the JNI calls below.
		AndroidJNI.AttachCurrentThread();
		jc = new AndroidJavaClass("com.dallenor.muteplugins.CallStatusBridge");
		jc.CallStatic("setCallBack",gameObject.name, "OnCallStateChanged");
	}
	
	void Update () {
		int isOnCall = CheckCallStatus();
		if(isOnCall == 0){
			if(needPauseAudio){
				AudioListener.pause = false;
			}
			if(needPauseGame){
				Time.timeScale = 1;
			}
		}else{
			if(needPauseAudio){
				AudioListener.pause = true;
			}
			if(needPauseGame){
				Time.timeScale = 0;
			}
		}
	}
			
	public void OnCallStateChanged(string state) {
		Debug.Log ("call status: " + state);
	}
			
	public int CheckCallStatus() 
	{
		return jc.CallStatic<int>("getCallStatus");
	}

}
