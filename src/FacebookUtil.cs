/*
 * Keeps one Facebook helper alive across scenes to log in, fetch the user's id, name and friends,
 * post feed stories and start purchases. Login is chained through FacebookManager events in two
 * stages: first a read-permission login, then a reauthorization for publishing. Success sets the
 * LogInFB preference and runs the success callback, and failure at either stage runs the failure
 * callback. The me and friends requests chain the same way and end in the stored callback.
 */
using UnityEngine;
using System.Collections;
using Prime31;

[System.Serializable]
public class FacebookUtil : MonoBehaviour {
	
	[HideInInspector] public string meId;
	[HideInInspector] public string meName;
	[HideInInspector] public ArrayList friendIds;
	[HideInInspector] public ArrayList friendNames;
	[HideInInspector] public bool meAndFriendReady;
	private string[] READ_PERMISSION = new string[] { "email" };
	private string[] WRITE_PERMISSION = new string[] { "publish_actions" };
	
	//Post Feed
	private string LINK = "https://www.social-page.example/dance-game";
	private string LINKNAME = "Gesture Dance | Game on iOS/Android";
	private string CAPTION = "UNLEASH YOUR STEPS THROUGH GESTURES IN STUNNING 3D ENVIRONMENT. Unlock all achievements "
							+ "and become DANCING SUPERSTAR!";
	private string message;
	private string iconURL;
	
	//Call back
	private Boo.Lang.ICallable callBackSucceeded;
	private Boo.Lang.ICallable callBackFailed;
	private Boo.Lang.ICallable purchaseSucceeded;
	private Boo.Lang.ICallable purchaseFailed;
	private Boo.Lang.ICallable meAndFriendCallback;
	
	//Screenshot
	private string screenshotFilename = "capture.png";
	
	//awake
	private void Awake() {
		if (FindObjectsOfType(typeof(FacebookUtil)).Length > 1)
		{
			DestroyImmediate(gameObject);
		}
		else
		{
			FacebookAndroid.init();
			friendIds = new ArrayList();
			friendNames = new ArrayList();
			DontDestroyOnLoad(transform.gameObject);
		}
	}

	public virtual bool Connect(Boo.Lang.ICallable succeeded, Boo.Lang.ICallable failed) {
		// With no network it returns false and stores nothing, so true only means login was
		// started.
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			return false;
		}   
		else
		{   
			callBackSucceeded = succeeded;
			callBackFailed = failed;
			FacebookManager.sessionOpenedEvent += LoggedInSucceeded;
			FacebookManager.loginFailedEvent += LoggedInFailed;
			FacebookAndroid.loginWithReadPermissions(READ_PERMISSION);
			return true;
		}
	}
	
	public virtual void  GetMeAndFriends(Boo.Lang.ICallable callback) {
		Debug.Log("Done GetMeAndFriends FacebookUtil");
		// GetMe starts a chain in which MeHandler calls GetFriends, and FriendsHandler then reads
		// this callback.
		GetMe();
		meAndFriendCallback = callback;
	}
	
	public virtual void  PostStartGame() {
		// Posts once per install, because HavePlayedOnce is written after the first post is
		// started. Posting also needs network and a stored login flag.
		if (IsReadyToPost() && (!PlayerPrefs.HasKey("HavePlayedOnce")))
		{
			//get data
			message = "I have started playing Gesture on iOS/Android. Why don't you come and join us!";
			iconURL = "http://www.game-host.example/download/icon.png";
			PostToWall();
			PlayerPrefs.SetInt("HavePlayedOnce",1);
		}
	}
	
	public virtual  bool PostAchievement(int achievementID) {
		if (IsReadyToPost())
		{
			//get data
			string achieveName = null;
			string achieveDetail = null;
			string iconNo = null;
			switch (achievementID)
			{
				case 1:
					achieveName = "The First Step";
					achieveDetail = "I have taken the first step to become dancing star";
					iconNo = "1";
					break;
				case 2:
					achieveName = "Stage Master";
					achieveDetail = "I left the stage with 5 stars, people at the show will never forget me";
					iconNo = "2";
					break;
				case 3:
					achieveName = "Perfectionist";
					achieveDetail = "I rock the stage with no mistake. I am a perfectionist!";
					iconNo = "3";
					break;
				case 4:
					achieveName = "Starlet";
					achieveDetail = "I have made 5-star dancing for 3 stages, soon I will rock the world with my dance";
					iconNo = "4";
					break;
				case 5:
					achieveName = "Dancing Star";
					achieveDetail = "I am the best dancer of the world, I am the DANCING STAR!";
					iconNo = "5";
					break;
				default:
					break;
			}
			message = "I have completed " + achieveName + " achievement. " + achieveDetail;
			iconURL = "http://www.game-host.example/download/icon-" + iconNo + ".png";
			PostToWall();
			return true;
		}
		else
		{
			return false;
		}
	}
	
	public virtual void PurchaseItem(string itemId, Boo.Lang.ICallable succeededCallback, Boo.Lang.ICallable failedCallback){
		purchaseSucceeded = succeededCallback;
		purchaseFailed = failedCallback;
		// PurchaseHandler treats the reply "purchased" as success and passes any other reply
		// string to the failure callback.
		Billing.purchase(gameObject.name, itemId);
	}
	
	private void PostToWall() {
		Facebook.instance.postMessageWithLinkAndLinkToImage(message, LINK, LINKNAME, iconURL, CAPTION, CompleteHandler);
	}
	
	private void GetMe() {
		Facebook.instance.graphRequest("me", HTTPVerb.GET, null, MeHandler); 
	}
	
	private void MeHandler(string error , object data) {
		// A missing or non-Hashtable reply leaves meId and meName unchanged, and the friends
		// request still follows.
		Hashtable dict = data as Hashtable;
		if (dict != null)
		{
			meId = (string)dict["id"];
			meName = (string)dict["name"];
		}
		Debug.Log("Done GetMe FacebookUtil");
		GetFriends();
	}
	
	private void GetFriends() {
		Facebook.instance.getFriends(FriendsHandler);
	}
	
	private void FriendsHandler(string error , object data) {
		// The lists are cleared first so a repeated fetch replaces the old data instead of
		// appending to it. On a failed reply they stay empty and the callback still runs.
		friendIds.Clear();
		friendNames.Clear();
		Debug.Log("Done GetFriends FacebookUtil");
		Hashtable dict = data as Hashtable;
		if (dict != null)
		{
			ArrayList friendArray = dict["data"] as ArrayList;
			foreach (Hashtable friend in friendArray) {
				friendIds.Add(friend["id"]);
				friendNames.Add(friend["name"]);
			}
		}
		// The callback runs before meAndFriendReady is set, so code inside it still sees the flag
		// as false on the first fetch.
		meAndFriendCallback.Call(new object[0]);
		meAndFriendReady = true;
	}

	
	private void PurchaseHandler(string data) {
		if (data == "purchased")
			purchaseSucceeded.Call(new object[0]);
		else
			purchaseFailed.Call(new object[] { data });
	}
	
	//Login
	private void LoggedInSucceeded() {   
		// The login handlers are swapped for the reauthorization ones before publish permission is
		// requested, so a later login event won't rerun this stage.
		FacebookManager.reauthorizationSucceededEvent += ReauthorizationSucceeded;
		FacebookManager.reauthorizationFailedEvent += ReauthorizationFailed;
		FacebookManager.sessionOpenedEvent -= LoggedInSucceeded;  
		FacebookManager.loginFailedEvent -= LoggedInFailed;
		FacebookAndroid.reauthorizeWithPublishPermissions(WRITE_PERMISSION, FacebookSessionDefaultAudience.EVERYONE);
    }
	
	private void LoggedInFailed(string error) {     
		FacebookManager.sessionOpenedEvent -= LoggedInSucceeded;   
		FacebookManager.loginFailedEvent -= LoggedInFailed; 
		callBackFailed.Call(new object[] { error });
    }
    
    // permission succeeded
    private void ReauthorizationSucceeded () {
		FacebookManager.reauthorizationSucceededEvent -= ReauthorizationSucceeded;
		FacebookManager.reauthorizationFailedEvent -= ReauthorizationFailed;
   		// LogInFB is the key that IsReadyToPost and ResultLogic check before posting or uploading
   		// scores.
   		PlayerPrefs.SetInt("LogInFB", 1);
   		callBackSucceeded.Call(new object[0]);
	}
	
	private void ReauthorizationFailed (string error) {
		FacebookManager.reauthorizationSucceededEvent -= ReauthorizationSucceeded;
		FacebookManager.reauthorizationFailedEvent -= ReauthorizationFailed;
   		callBackFailed.Call(new object[] { error });
	}
	
	//CompleteHandler
	private void CompleteHandler(string error, object result) {
	     if( error != null ) 
	         Debug.LogError( error );
	     else
	         Prime31.Utils.logObject( result );
	}
	
	//Check Login
	private bool IsReadyToPost() {
		// Network is checked first, and the stored login flag is consulted only when the network
		// is reachable.
		bool result = (Application.internetReachability != NetworkReachability.NotReachable);
		if (result)
		{
			result = PlayerPrefs.HasKey("LogInFB");
		}
		return result;
	}

	
	public virtual void  Main() {
	}
}
