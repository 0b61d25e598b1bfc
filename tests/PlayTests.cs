/*
 * Plays levels from title to result through taps, keys and messages, then checks what the player
 * would see along with the saved profile XML. Time in a level moves only by frames, so each check
 * happens at a chosen game time.
 */
using UnityEngine;
using Xunit;
using static Game;

public class PlayTests
{
	[Fact]
	public void Title_start_button_works_only_after_the_intro_and_leads_to_the_menu()
	{
		var log = Log();
		Load("title");
		// Before the intro ends the tap is ignored and the level stays on the title.
		Tap("StartBtn");
		Assert.Equal("title", Application.loadedLevelName);
		Wait(5.6f);
		Tap("StartBtn");
		Assert.Equal("menu", Application.loadedLevelName);
		Assert.Contains("AdMob: init", log.ToString());
		Assert.Contains("Flurry: session started", log.ToString());
	}

	[Fact]
	public void Menu_shows_the_chosen_song_and_keeps_set_3_closed()
	{
		Load("menu");
		// Index 1 is song 2; the labels show these values when the song is chosen.
		Data.player.songList[1].Score = 450;
		Data.player.songList[1].Star = 4;
		Send("MenuManager", "SelectSong2");
		Assert.Equal("Night Fever Lights", Get<UILabel>("SongName").text);
		Assert.Equal("Genre\nDisco", Get<UILabel>("SongGenre").text);
		Assert.Equal("BPM\n112", Get<UILabel>("SongBPM").text);
		Assert.Equal("Score\n450", Get<UILabel>("SongScore").text);
		Assert.Equal("star-4", Get<UISprite>("SongRank").spriteName);
		// Set 3 is locked, so the selection stays at 0 and the tab keeps its sprite.
		Send("MenuManager", "SelectPack3");
		Assert.Equal(0, Get<MenuManager>("MenuManager").selectedSet);
		Assert.Equal("set-icon-2", Get<UISprite>("PackTab3").spriteName);
	}

	[Fact]
	public void Lets_dance_shows_the_tutorial_whose_checkbox_is_saved_and_ok_loads_the_stage()
	{
		Load("menu");
		Send("MenuManager", "SelectSong3");
		Send("MenuManager", "LetsDance");
		// The tutorial panel takes a moment to open.
		Wait(0.4f);
		Assert.True(Get<MenuManager>("MenuManager").tutorialPanel.active);
		Send("MenuManager", "CheckBoxTutorial");
		Assert.Equal("box2", Get<UISprite>("CheckBox").spriteName);
		// The checkbox choice is saved at once, not when the stage opens.
		Assert.Contains("<ShowTutorial>false</ShowTutorial>", Saved);
		Send("MenuManager", "OkTutorial");
		Wait(1.1f);
		Assert.Equal("stage3", Application.loadedLevelName);
		// Music ids count from 0, so song 3 is id 2.
		Assert.Equal(2, ScoreManager.playingMusicID);

		// the saved choice holds on the next visit: no tutorial
		Application.LoadLevel("menu");
		Frames(2);
		Send("MenuManager", "LetsDance");
		Assert.False(Get<MenuManager>("MenuManager").tutorialPanel.active);
		Wait(1.1f);
		// No song is chosen on this visit, so the stage is stage1.
		Assert.Equal("stage1", Application.loadedLevelName);
	}

	// stage1: Up at 3 s, Down 5, Right 7, Alpha1 9, Left 11, Alpha2 13; 17 s of music
	[Fact]
	public void Stage_scores_right_keys_misses_wrong_ones_pauses_and_ends_in_the_result()
	{
		Load("stage1");
		Assert.True(Get<AudioSource>("Logic").isPlaying);
		// Each key is pressed 0.2 s before its pose, which still scores a full sixth of the best.
		Key(KeyCode.UpArrow, 2.8f);
		Wait(0.3f);
		Assert.Equal(1, ScoreManager.hitCount);
		Assert.Equal(ScoreManager.GetMaxScore() / 6, ScoreManager.totalScore);
		Assert.True(Get<Animation>("Dancer")["dance1"].weight > 0);
		// Alpha1 where Down is due counts as a miss; its effect is checked once the pose at 5 s
		// has passed.
		Key(KeyCode.Alpha1, 4.8f);
		Until(5.7f);
		Assert.Equal(1, ScoreManager.missCount);
		Assert.Equal(0, ScoreManager.correctCount);

		// Alpha7 pauses both the music and game time: 90 frames, or 3 s, leave Time.time where it
		// was until Alpha8 resumes.
		Key(KeyCode.Alpha7, 6.0f);
		Assert.False(Get<AudioSource>("Logic").isPlaying);
		float paused = Time.time;
		Frames(90);
		Assert.Equal(paused, Time.time);
		Engine.Press(KeyCode.Alpha8);
		Frames(1);
		Assert.True(Get<AudioSource>("Logic").isPlaying);

		Key(KeyCode.RightArrow, 6.8f);
		Key(KeyCode.Alpha1, 8.8f);
		Key(KeyCode.LeftArrow, 10.8f);
		Key(KeyCode.Alpha2, 12.8f);
		// With game time frozen during the pause, the level changes between 17.5 s and 18.5 s of
		// play.
		Until(17.5f);
		Assert.Equal("stage1", Application.loadedLevelName);
		Until(18.5f);
		Assert.Equal("result", Application.loadedLevelName);
		Assert.Equal(5, ScoreManager.hitCount);
		Assert.Equal(1, ScoreManager.missCount);
		// After the miss, the last four hits run unbroken, so 4 is the longest combo; five hits at
		// 100 make 500.
		Assert.Equal(4, ScoreManager.maxCombo);
		Assert.Equal(500, ScoreManager.totalScore);
	}

	[Fact]
	public void Battle_navigator_stops_on_a_miss_only_after_four_hits_in_a_row()
	{
		Load("stage1");
		Animation navigator = Get<Animation>("Navigator1");
		// Up at 3 s is never pressed, yet the navigator is still playing.
		Until(3.7f);
		Assert.True(navigator.isPlaying);
		Key(KeyCode.DownArrow, 4.8f);
		Key(KeyCode.RightArrow, 6.8f);
		Key(KeyCode.Alpha1, 8.8f);
		Key(KeyCode.LeftArrow, 10.8f);
		// Four hits in a row follow, Down through Left.
		Until(11.2f);
		Assert.True(navigator.isPlaying);
		Until(13.7f);
		// Alpha2 at 13 s is never pressed; that miss after the run stops the navigator.
		Assert.False(navigator.isPlaying);
	}

	[Fact]
	public void Result_shows_the_counts_saves_the_best_unlocks_sets_and_goes_by_the_ads_to_the_menu()
	{
		Load("menu");
		// Five stars on songs 1 to 5 is what unlocks set 3 once this result is saved.
		for (int i = 0; i < 5; i++)
			Data.player.songList[i].Star = 5;
		ScoreManager.playingMusicID = 5;
		ScoreManager.playingMusicTotalPose = 6;
		ScoreManager.InitGamePlay();
		// An error of one frame still scores the full 100, so six hits give 600 of 600 and five
		// stars.
		for (int i = 0; i < 6; i++)
			ScoreManager.AddScoreByError(Dt);
		Application.LoadLevel("result");
		Frames(1);
		// The menu button stays hidden while the result is shown, hence the 10 s wait.
		Assert.False(Get<GUITexture>("MenuButton").enabled);
		Wait(10);
		Assert.Equal("6", Get<GUIText>("HitText").text);
		Assert.Equal("0", Get<GUIText>("MissText").text);
		Assert.Equal("6", Get<GUIText>("ComboText").text);
		Assert.Equal("600", Get<GUIText>("ScoreText").text);
		Assert.Equal("star-5", Get<GUITexture>("Rank").texture.name);
		// Music id 5 is saved as song ID 6.
		Assert.Contains("<Song ID=\"6\">\n      <Star>5</Star>\n      <Score>600</Score>", Saved.Replace("\r", ""));
		Assert.Contains("<HaveBuySet3>true</HaveBuySet3>", Saved);
		Assert.Contains("perfectionist", Saved);
		Tap("MenuButton");
		// The ads level comes first, then the menu one frame later.
		Assert.Equal("ads", Application.loadedLevelName);
		Frames(1);
		Assert.Equal("menu", Application.loadedLevelName);
	}
}
