/*
 * Checks the rules that sit below the levels: ScoreManager's points, combos and star ranks,
 * DataManager's profile saving and its web page handlers, the banner fade and the localized texts.
 * ScoreManager is static, so InitGamePlay must run before the scoring calls.
 */
using UnityEngine;
using Xunit;
using static Game;

public class RulesTests
{
	[Fact]
	public void Score_counts_hits_by_closeness_and_a_miss_resets_the_run()
	{
		ScoreManager.playingMusicID = 4;
		ScoreManager.playingMusicTotalPose = 5;
		ScoreManager.InitGamePlay();
		Assert.Equal(4, ScoreManager.playingMusicID);
		// Five poses give a best of 500, which is 100 a pose.
		Assert.Equal(500, ScoreManager.GetMaxScore());
		// An error of two frames, about 0.067 s, still earns the full 100.
		ScoreManager.AddScoreByError(2 * Dt);
		Assert.Equal(100, ScoreManager.totalScore);
		ScoreManager.AddScoreByError(0.25f);
		int later = ScoreManager.totalScore - 100;
		ScoreManager.AddScoreByError(0.45f);
		int latest = ScoreManager.totalScore - 100 - later;
		// Points shrink as the error grows but stay above 0 at 0.45 s.
		Assert.True(100 > later && later > latest && latest > 0);
		// The miss ends a run of three hits, and one more hit follows, so there are 4 hits with a
		// longest combo of 3.
		ScoreManager.PlayerMiss();
		ScoreManager.AddScoreByError(0);
		Assert.Equal(4, ScoreManager.hitCount);
		Assert.Equal(1, ScoreManager.missCount);
		Assert.Equal(1, ScoreManager.correctCount);
		Assert.Equal(3, ScoreManager.maxCombo);
	}

	[Fact]
	public void Rank_gives_0_to_5_stars_by_the_share_of_the_best_score()
	{
		// Stars start at 20, 40, 60, 75 and 90 percent of the best: 199 of 1000 gives 0 and 200
		// gives 1, while 899 gives 4 and 900 gives 5. A best of 0 gives 0 stars.
		int[] scores = { 0, 199, 200, 400, 600, 750, 899, 900, 1000 };
		int[] stars = { 0, 0, 1, 2, 3, 4, 4, 5, 5 };
		for (int i = 0; i < scores.Length; i++)
			Assert.Equal(stars[i], ScoreManager.CheckRank(scores[i], 1000));
		Assert.Equal(0, ScoreManager.CheckRank(0, 0));
	}

	[Fact]
	public void Profile_saves_loads_resets_and_takes_the_web_pages_answers()
	{
		var log = Log();
		Load("menu");
		DataManager dm = Data;
		dm.player.songList[2].Score = 777;
		dm.SaveProfile();
		dm.player.songList[2].Score = 1;
		dm.LoadProfile();
		Assert.Equal(777, dm.player.songList[2].Score);
		dm.ResetProfile();
		dm.LoadProfile();
		Assert.Equal(0, dm.player.songList[2].Score);

		// Wraps the profile XML as a JSON string, with escaped quotes, no line breaks and
		// TotalPlay changed to 42 as a marker.
		string xml = dm.player.GetXML().Replace("<TotalPlay>0", "<TotalPlay>42").Replace("\"", "\\\"").Replace("\n", "").Replace("\r", "");
		Send("DatabaseListener", "LoadProfileHandler", "{\"DataReturn\":[{\"0\":\"" + xml + "\"}]}");
		Assert.Equal(42, dm.player.TotalPlay);
		dm.fbId = "o'neil";
		// A "null" answer resets the profile, and the insert logged for this id shows its quote
		// doubled.
		Send("DatabaseListener", "LoadProfileHandler", "null");
		Assert.Equal(0, dm.player.TotalPlay);
		Assert.Contains("VALUES('o''neil')", log.ToString());
		// Once the player is added, the profile is saved with the reset values.
		Send("DatabaseListener", "AddPlayerHandler", "ok");
		Assert.Contains("<TotalPlay>0</TotalPlay>", Saved);
	}

	[Fact]
	public void Banner_fades_after_its_time_and_localized_texts_survive_a_save()
	{
		Load("menu");
		GameObject banner = new GameObject("Banner");
		banner.AddComponent(typeof(GUITexture));
		BannerPopup popup = (BannerPopup)banner.AddComponent(typeof(BannerPopup));
		popup.Show();
		// The banner stays fully opaque for 2 s and has faded out by 3 s.
		Wait(2);
		Assert.Equal(1, banner.guiTexture.color.a);
		Wait(1);
		Assert.Equal(0, banner.guiTexture.color.a);

		LocalizeData data = new LocalizeData();
		data.Init();
		LocalizeData copy = new LocalizeData();
		// Init with the XML from GetXML rebuilds the text list, including its Thai texts.
		copy.Init(data.GetXML());
		Assert.Equal("Thai", copy.textList[0].TH);
	}
}
