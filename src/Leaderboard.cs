/*
 * Fetches and posts leaderboard scores over HTTP from Unity coroutines. GetScores fills three
 * parallel lists, so entry i of ids, names and scores describes the same row. It then reports
 * success through a stored callback. SubmitScore posts one score and only logs failures.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

[System.Serializable]
public class Leaderboard : MonoBehaviour {
	
	private string webURL;
	private Boo.Lang.ICallable callBackSucceeded;
	[HideInInspector]
	public List< string > ids;
	[HideInInspector]
	public List< string > scores;
	[HideInInspector]
	public List< string > names;	
	
	public Leaderboard() {
	    ids = new List<string>();
	    scores = new List<string>();
	    names = new List<string>();
	    webURL = "http://www.game-server.example/api/leaderboard/get";
	}
	
	public IEnumerator GetScores( int song, List<string> friends, Boo.Lang.ICallable callback ) {
		callBackSucceeded = callback;
		bool isSucceeded = true;
		// The lists are replaced before the request is sent, so a failed fetch leaves them empty
		// instead of holding the previous results.
		ids = new List< string >();
		scores = new List< string >();
		names = new List< string >();
		WWWForm form = new WWWForm( );
		form.AddField("song", song);
		form.AddField("limit", "100");
		
		if (friends != null) {
			foreach( string friend in friends) {
				// Each friend adds another field under the same key, so two friends send two
				// fbid[] values; a null list sends no friend filter at all.
				form.AddField("fbid[]", friend );	
			}
		}
		
		WWW w = new WWW(webURL,form);
		yield return w;
		if (w.error != null)
		{
			Debug.Log("error: " + w.error);
			isSucceeded = false;
		}
		else
		{
			IDictionary result = MiniJSON.Json.Deserialize(w.text) as IDictionary;
			var rows = result["data"] as IList;
			
			foreach ( IDictionary row in rows) {
				// The as casts store null for any row value that is not a string.
				ids.Add( row["fbid"] as string );
				names.Add( row["name"] as string );
				scores.Add( row["score"] as string );
			}
			
			isSucceeded = true;	
		}
		
		callBackSucceeded.Call(new object[] { isSucceeded });
	}
	public IEnumerator SubmitScore( string fbid, int song, int score ) {
		WWWForm form = new WWWForm( );
		form.AddField("fbid", fbid );
		form.AddField("song", song );
		form.AddField("score", score );
		
		WWW w = new WWW("http://www.game-server.example/api/user/submitscore",form);
		yield return w;
		if (w.error != null)
		{
			Debug.Log("error: " + w.error);
		}
	}
	
	public void Main () {
		
	}
}
