/*
 * Sets up OneSignal push notifications at startup, with automatic prompting and in-app launch URLs
 * turned on.
 */
using System.Collections.Generic;
using UnityEngine;

public class PushController : MonoBehaviour {

	// Use this for initialization
	void Start () {
        
        OneSignal.UnityBuilder builder = OneSignal.StartInit("YOUR_ONESIGNAL_APP_ID", null);

        Dictionary<string, bool> gameSettings = new Dictionary<string, bool>();

        gameSettings.Add("kOSSettingsAutoPrompt", true);
        gameSettings.Add("kOSSettingsInAppLaunchURL", true);

        builder.Settings(gameSettings).EndInit();

    }
}
