/*
 * Registers the device for push notifications through an Android plugin and sends the resulting id
 * to the game server, together with the player's Facebook id and name. Start must run first,
 * because OnRegistered uses the form and the FacebookUtil reference that Start sets.
 */
using UnityEngine;

[System.Serializable]
public class PushManager : MonoBehaviour {
	private string submitURL = "http://www.game-server.example/api/user/add";
	private WWW www;
	private WWWForm form;
	private FacebookUtil fu;
	
	public void Start() {
		
		fu = (FacebookUtil)GameObject.Find("FacebookListener").GetComponent(typeof(FacebookUtil));
		form = new WWWForm();
		
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject unityActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		
		AndroidJavaClass pluginClass = new AndroidJavaClass("th.co.dralano.push.MainActivity");
		pluginClass.SetStatic("gameObjectName", gameObject.name);
		pluginClass.CallStatic("enablePush", unityActivity);
	}
	
	public void OnRegistered( string apid ) {
		form.AddField("fbid", fu.meId);
		form.AddField("name", fu.meName);
		form.AddField("apid", apid);
		form.AddField("os", "android");
		// The request is started and stored, but its response is not checked here.
		www = new WWW(submitURL, form);
		
		Debug.Log("FBID = "+fu.meId);
		Debug.Log("Urban Airship Registered succeeded: APID = "+apid);	
	}
}
