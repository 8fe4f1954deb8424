using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Starts push notifications once at startup; received notifications are ignored.
/// </summary>
public class PushNot : MonoBehaviour { 
	static string extraMessage;
	void Start() {
		extraMessage = null;
        // GameThriveSettings
        // Replace with your GameThrive app id and project # from the Google Developer Console.
        GameThrive.Init("YOUR_GAMETHRIVE_APP_ID", "YOUR_GOOGLE_PROJECT_NUMBER", HandleNotification);

    }

	static void HandleNotification(string message, Dictionary<string, object> additionalData, bool isActive) {
	}
	
}
