// Plain stand-ins for the Android plug-ins: Prime31's Facebook, AdMob, ChartBoost and Flurry, and the store's
// billing. There is no Facebook, ad network, stats service or store here.
// Facebook: sign-in succeeds as the local users of the setting FACEBOOK_USERS, "id:name,id:name…", the first
// the player and the rest friends (by default "100001:Player"; set but empty, the sign-in fails). Posts are
// logged. Its answers come on the next frame, as the plug-in's do; with no account, graph requests fail.
// Ads and stats calls are logged.
// Billing answers unpaid; only a test's own call may set answerPaid.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Prime31
{
	public enum HTTPVerb { GET, POST }
	public enum FacebookSessionDefaultAudience { EVERYONE }

	public static class FacebookManager
	{
		public static Action sessionOpenedEvent;
		public static Action<string> loginFailedEvent;
		public static Action reauthorizationSucceededEvent;
		public static Action<string> reauthorizationFailedEvent;
	}

	public static class FacebookAndroid
	{
		public static void init() { Debug.Log("Facebook: init"); }

		public static void loginWithReadPermissions(string[] permissions)
		{
			Engine.Later(() =>
			{
				if (Facebook.Users().Length == 0)
					FacebookManager.loginFailedEvent("no Facebook account on this machine");
				else
					FacebookManager.sessionOpenedEvent();
			});
		}

		public static void reauthorizeWithPublishPermissions(string[] permissions, FacebookSessionDefaultAudience audience)
		{
			// Reauthorization always succeeds here, whatever is asked; on a device the user can
			// refuse and reauthorizationFailedEvent is raised.
			Engine.Later(() => FacebookManager.reauthorizationSucceededEvent());
		}
	}

	public class Facebook
	{
		public static Facebook instance = new Facebook();

		internal static string[][] Users()
		{
			string users = Environment.GetEnvironmentVariable("FACEBOOK_USERS") ?? "100001:Player";
			return users.Split(',', StringSplitOptions.RemoveEmptyEntries).Select(u => u.Split(':')).ToArray();
		}

		private static Hashtable User(string[] user) { return new Hashtable { { "id", user[0] }, { "name", user[1] } }; }

		public void graphRequest(string path, HTTPVerb verb, Dictionary<string, object> parameters, Action<string, object> completion)
		{
			// Path, verb and parameters are ignored: every request answers with the first user,
			// whereas the Graph API answers for the path asked.
			Engine.Later(() => Answer(completion, users => User(users[0])));
		}

		public void getFriends(Action<string, object> completion)
		{
			Engine.Later(() => Answer(completion, users => new Hashtable { { "data", new ArrayList(users.Skip(1).Select(User).ToArray()) } }));
		}

		// with no account, a request fails with an error and no data
		private static void Answer(Action<string, object> completion, Func<string[][], object> data)
		{
			string[][] users = Users();
			if (users.Length == 0)
				completion("no Facebook account on this machine", null);
			else
				completion(null, data(users));
		}

		public void postMessageWithLinkAndLinkToImage(string message, string link, string linkName, string linkToImage, string caption, Action<string, object> completion)
		{
			Debug.Log("Facebook post: " + message);
			Engine.Later(() => completion(null, "posted"));
		}
	}

	public static class Utils { public static void logObject(object o) { Debug.Log(o); } }
}

public enum AdMobAndroidAd { phone_320x50, tablet_728x90 }
public enum AdMobAdPlacement { BottomCenter }

public static class AdMobAndroid
{
	public static void init(string publisherId) { Debug.Log("AdMob: init"); }
	public static void createBanner(AdMobAndroidAd ad, AdMobAdPlacement placement) { Debug.Log("AdMob: banner " + ad); }
	public static void destroyBanner() { Debug.Log("AdMob: banner hidden"); }
}

public static class ChartBoostAndroid
{
	private static bool cached;
	public static void init(string appId, string appSignature) { Debug.Log("ChartBoost: init"); }
	public static void onStart() { Debug.Log("ChartBoost: start"); }
	public static void cacheMoreApps() { Debug.Log("ChartBoost: more apps cached"); }
	public static bool hasCachedInterstitial(string location) { return cached; }
	public static void cacheInterstitial(string location) { cached = true; Debug.Log("ChartBoost: interstitial cached"); }
	public static void showInterstitial(string location) { Debug.Log("ChartBoost: interstitial shown"); }
	public static void showMoreApps() { Debug.Log("ChartBoost: more games shown"); }
}

public static class FlurryAndroid
{
	public static void onStartSession(string apiKey, bool a, bool b) { Debug.Log("Flurry: session started"); }
	public static void onEndSession() { Debug.Log("Flurry: session ended"); }
	public static void logEvent(string eventName) { Debug.Log("Flurry: " + eventName); }
}

// the store: answers "purchased" or "unpaid" to the named object's PurchaseHandler
public static class Billing
{
	public static bool answerPaid;

	public static void purchase(string receiver, string productId)
	{
		Debug.Log("Billing: " + productId);
		Engine.Later(() => GameObject.Find(receiver).SendMessage("PurchaseHandler", answerPaid ? "purchased" : "unpaid"));
	}
}
