/*
 * Handles the Facebook login and the two leaderboard views for the menu. Start finds its
 * collaborators by object name, so FacebookListener, DatabaseListener and MenuManager must exist
 * in the level, with a Leaderboard on this same object. A login runs as a chain of callbacks:
 * Connect, then LoggedIn, then GotMeAndFriends, or LoginFailed at either end. The rank requests
 * run Leaderboard.GetScores as a coroutine and hand the result to ShowRanks, which writes it into
 * the menu's login label.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class LeaderboardManager : MonoBehaviour
{
	private FacebookUtil facebookUtil;
	private DataManager dataManager;
	private MenuManager menuManager;
	private Leaderboard leaderboard;
	/// <summary>
	/// Carries the choice made in Connect across the asynchronous login to GotMeAndFriends; the
	/// reconnect in Start passes false, so a returning player is not moved to set 2.
	/// </summary>
	private bool openSet2;
	
	public virtual void Start ()
	{
		facebookUtil = (FacebookUtil)GameObject.Find("FacebookListener").GetComponent(typeof(FacebookUtil));
		dataManager = (DataManager)GameObject.Find("DatabaseListener").GetComponent(typeof(DataManager));
		menuManager = (MenuManager)GameObject.Find("MenuManager").GetComponent(typeof(MenuManager));
		leaderboard = (Leaderboard)GetComponent(typeof(Leaderboard));
		if (PlayerPrefs.HasKey("LogInFB"))
			Connect(false);
	}
	
	// the player asked for set 2, which a login gives
	public virtual void LoginFacebook ()
	{
		Connect(true);
	}
	
	public virtual void Connect (bool selectSet2)
	{
		openSet2 = selectSet2;
		// A false return is reported through LoginFailed, so the label reads the same way as for a
		// login that fails later.
		if (!facebookUtil.Connect(new CallableMethod(new Action(LoggedIn)), new CallableMethod(new Action<string>(LoginFailed))))
			LoginFailed("no internet connection");
	}
	
	public virtual void LoggedIn ()
	{
		facebookUtil.GetMeAndFriends(new CallableMethod(new Action(GotMeAndFriends)));
	}
	
	public virtual void LoginFailed (string error)
	{
		menuManager.loginLabel.text = "Facebook login failed: " + error;
	}
	
	public virtual void GotMeAndFriends ()
	{
		dataManager.fbId = facebookUtil.meId;
		dataManager.player.HaveLogin = "true";
		dataManager.player.HaveBuySet2 = "true";
		// The profile is saved before the menu changes, so set 2 is already on disk when it opens.
		dataManager.SaveProfile();
		PlayerPrefs.SetInt("loginFacebook", 1);
		facebookUtil.PostStartGame();
		if (openSet2)
			menuManager.SelectPack2();
		else
			menuManager.SetSelectPack();
	}
	
	// only the latest request's answer is shown
	public virtual void RequestWorldRank ()
	{
		// This stops every coroutine this component started, not only an earlier rank request.
		StopAllCoroutines();
		StartCoroutine_Auto(leaderboard.GetScores(menuManager.GetSongIndex(), null, new CallableMethod(new Action<bool>(ShowRanks))));
	}
	
	// the friends and the player
	public virtual void RequestFriendsRank ()
	{
		StopAllCoroutines();
		List<string> friends = new List<string>();
		foreach (string id in facebookUtil.friendIds)
			friends.Add(id);
		// The player's own id goes last, so the list is never empty even with no friends; the
		// tests show that the null passed by RequestWorldRank brings in players who are not
		// friends.
		friends.Add(facebookUtil.meId);
		StartCoroutine_Auto(leaderboard.GetScores(menuManager.GetSongIndex(), friends, new CallableMethod(new Action<bool>(ShowRanks))));
	}
	
	public virtual void ShowRanks (bool succeeded)
	{
		if (!succeeded)
		{
			menuManager.loginLabel.text = "The leaderboard cannot be reached";
			return;
		}
		string ranks = string.Empty;
		// The names and scores lists are read with the index of ids, so all three must have the
		// same length. A row for an unnamed player with 900 reads "1.   900", and every row ends
		// in a line break.
		for (int i = 0; i < leaderboard.ids.Count; i++)
			ranks += (i + 1) + ". " + leaderboard.names[i] + "  " + leaderboard.scores[i] + "\n";
		menuManager.loginLabel.text = ranks;
	}
}
