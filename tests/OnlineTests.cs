/*
 * Tests of the online parts: the Facebook login, ranks served by the local game server, and
 * purchases. Facebook answers arrive on later frames, so each action is followed by extra frames;
 * server answers come in real time and are awaited with Until.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static Game;

public class OnlineTests
{
	[Fact]
	public void Facebook_login_gives_set_2_and_a_failed_one_changes_nothing()
	{
		// With no users the sign-in fails, so set 2 stays locked.
		Load("menu", "");
		Send("MenuManager", "SelectPack2");
		Frames(3);
		Assert.Equal("false", Data.player.HaveBuySet2);
		Assert.StartsWith("Facebook login failed", Get<UILabel>("LoginLabel").text);

		var log = Log();
		// 300 becomes the player and 301 the only friend.
		Load("menu", "300:Ann,301:Bob");
		Send("MenuManager", "SelectPack2");
		Frames(5);
		// selectedSet counts from 0, so 1 is set 2.
		Assert.Equal(1, Get<MenuManager>("MenuManager").selectedSet);
		Assert.Contains("<HaveBuySet2>true</HaveBuySet2>", Saved);
		Assert.Contains("<HaveLogin>true</HaveLogin>", Saved);
		Assert.Equal("300", Data.fbId);
		Assert.Equal(new List<object> { "Bob" }, Get<FacebookUtil>("FacebookListener").friendNames.ToArray());
		Assert.Contains("Facebook post: I have started playing", log.ToString());

		// signed in, but the profile and friends requests fail: the login still finishes
		Load("menu", "");
		// Calling LoggedIn directly starts the profile and friends requests, and with no users
		// both fail.
		Get<LeaderboardManager>("LeaderboardManager").LoggedIn();
		Frames(2);
		Assert.True(Get<FacebookUtil>("FacebookListener").meAndFriendReady);
		Assert.Contains("<HaveLogin>true</HaveLogin>", Saved);
	}

	// Cid plays song 4 and registers for push; Dee is a friend; 402 is a stranger with the best score
	[Fact]
	public void Ranks_come_from_the_server_best_first_with_registered_names_and_friends_only()
	{
		StartServer();
		Load("menu", "400:Cid,401:Dee");
		Send("MenuManager", "SelectPack2");
		Frames(3);
		Send("FacebookListener", "OnRegistered", "APID-400");
		// Music id 3 is song 4. Three hits with no error give 300, the score the result level
		// records for Cid.
		ScoreManager.playingMusicID = 3;
		ScoreManager.playingMusicTotalPose = 6;
		ScoreManager.InitGamePlay();
		ScoreManager.AddScoreByError(0);
		ScoreManager.AddScoreByError(0);
		ScoreManager.AddScoreByError(0);
		Application.LoadLevel("result");
		Frames(2);
		// The 200 later submitted for Cid does not replace his 300, because the server keeps each
		// player's best.
		foreach (var (fbid, score) in new[] { ("401", 100), ("402", 900), ("400", 200) })
		{
			IEnumerator submit = new Leaderboard().SubmitScore(fbid, 3, score);
			submit.MoveNext();
			Until(() => ((WWW)submit.Current).isDone);
		}

		Application.LoadLevel("menu");
		Frames(5);
		Send("MenuManager", "SelectPack2");
		UILabel ranks = Get<UILabel>("LoginLabel");
		Until(() => ranks.text.StartsWith("1."));
		// Only Cid has a registered name, so 402 and Dee appear with an empty name.
		Assert.Equal("1.   900\n2. Cid  300\n3.   100\n", ranks.text);
		Send("LeaderboardManager", "RequestFriendsRank");
		// The label keeps the world ranks until the friends answer replaces them.
		Until(() => !ranks.text.Contains("900"));
		// The friends list is 401 and 400, so the stranger's 900 drops out.
		Assert.Equal("1. Cid  300\n2.   100\n", ranks.text);
	}

	[Fact]
	public void A_product_answered_unpaid_changes_nothing_and_one_answered_paid_is_recorded()
	{
		Load("menu");
		Send("MenuManager", "OpenInApp");
		Tap("Product2");
		Frames(2);
		Assert.Equal("false", Data.player.HaveBuySet3);
		// The flag is static, so the finally block puts it back for the other tests even if the
		// tap throws.
		Billing.answerPaid = true;
		try
		{
			Tap("Product2");
			Frames(2);
		}
		finally
		{
			Billing.answerPaid = false;
		}
		Assert.Contains("<HaveBuySet3>true</HaveBuySet3>", Saved);
		// Product2 unlocks set 3 only; it does not remove the ads.
		Assert.Equal("false", Data.player.HaveRemoveAd);
	}
}
