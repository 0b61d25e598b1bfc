using UnityEngine;

[System.Serializable]
public class StatManager : MonoBehaviour {
	
	public void StartSession() {
		#if UNITY_ANDROID
		FlurryAndroid.onStartSession("YOUR_FLURRY_API_KEY",false, false);
		#endif
	}
	
	public void EndSession() {
		#if UNITY_ANDROID
		FlurryAndroid.onEndSession();
		#endif
	}
	
	public void LogEvent(string eventName) {
		#if UNITY_ANDROID
		FlurryAndroid.logEvent(eventName);
		#endif
	}
	
	public void Main () {
		
	}
}
