/*
 * Runs the song menu, where songs come in sets of three and the selected set and song map to one
 * flat index into dataManager.musicConfig.music and player.songList. Start fades in from black,
 * loads config and profile, selects set 1 and closes the purchase panels. Update then refreshes
 * every label from that index each frame, so the loads must succeed first. The set and song
 * handlers ignore taps while the purchase or tutorial panel is active. LetsDance either shows the
 * tutorial or fades out and loads the stage for the chosen song.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class MenuManager : MonoBehaviour
{
	public UISprite[] songTab;
	/// <summary>
	/// One flag per song tab of the current set; each SelectSong call leaves exactly one at 1, and
	/// SetSpriteSong reads them to pick tab sprites.
	/// </summary>
	private int[] song = new int[3];
	
	public UILabel[] songTabName;
	private int[] packSong = new int[3];
	
	public UISprite[] packTab;
	public GameObject[] packNum;
	public GameObject[] packTabObj;
	
	public UILabel songName;
	public UILabel songGenre;
	public UILabel songBPM;
	public UILabel songScore;
	public UISprite songRank;
	/// <summary>
	/// Sprite names indexed by the Star value in the player's song entry, so it needs an entry for
	/// every stored Star value.
	/// </summary>
	public string[] rank;
	
	public GameObject purchasePanel;
	public GameObject productPanel;
	
	
	public GameObject tutorialPanel;
	public UISprite checkBox;
	public GameObject okButton;
	
	public UILabel loginLabel;
	
	[HideInInspector]
	public int selectedSet;
	[HideInInspector]
	public int selectedSong;
	
	public GameObject letsDance;
	
	private DataManager dataManager;
	private LeaderboardManager leaderboardManager;
	/// <summary>
	/// Ordered set 2, set 3, ad removal; PurchaseBox turns a paid ID into an unlock by its position
	/// here.
	/// </summary>
	public string[] productID;
	
	/// <summary>
	/// Full-screen material whose alpha Update lowers for the fade-in and raises for the fade-out.
	/// </summary>
	public Material blackscreen;
	bool fadeIn = true;
	bool fadeOut = false;
	
	[HideInInspector]
	public int mode = 0;
	
	public virtual void Awake ()
	{
		// Removing the flag on each menu load stops the leaderboard requests in SelectSong until
		// the key exists again.
		if (PlayerPrefs.HasKey("loginFacebook"))
			PlayerPrefs.DeleteKey("loginFacebook");
	}
	
	public virtual void Start ()
	{
		// Starts fully black so the fade-in has something to remove.
		Color startColor = blackscreen.color;
		startColor.a = 1f;
		blackscreen.color = startColor;
		loginLabel.text = "Login to see the leaderboard\nand get set 2 for free";
		
		// Both lookups depend on objects with these exact names being in the scene.
		dataManager = (DataManager)GameObject.Find("DatabaseListener").GetComponent(typeof(DataManager));
		leaderboardManager = (LeaderboardManager)GameObject.Find("LeaderboardManager").GetComponent(typeof(LeaderboardManager));
		
		dataManager.LoadConfig();
		dataManager.LoadProfile();
		
		
		SelectPack1();
		
		// CloseInApp also calls SetSelectPack, which, with selectedSet at 0, runs SelectPack1 a
		// second time after the panels are hidden.
		CloseInApp();
		
		AdManager.RequestInterstitial();
	}
	
	public virtual void Update ()
	{
		// Alpha drops by deltaTime each frame, so going from 1 to 0 takes about one second; after
		// that, fadeIn stays off.
		if (fadeIn && blackscreen.color.a >0)
		{
			float newAlpha = blackscreen.color.a - Time.deltaTime;
			Color fadeColor = blackscreen.color;
			fadeColor.a = newAlpha;
			blackscreen.color = fadeColor;
		}
		else
			fadeIn = false;
		
		// The same ramp upward; LoadGamePlay waits one second, which is about the time from 0 to
		// 1.
		if (fadeOut && blackscreen.color.a <1)
		{
			float newAlpha = blackscreen.color.a + Time.deltaTime;
			Color fadeColor = blackscreen.color;
			fadeColor.a = newAlpha;
			blackscreen.color = fadeColor;
		}
		else
			fadeOut = false;
		
		songName.text = string.Empty + dataManager.musicConfig.music[GetSongIndex()].Name;
		
		songGenre.text = "Genre\n" + dataManager.musicConfig.music[GetSongIndex()].Genre;
		
		songBPM.text = "BPM\n" + dataManager.musicConfig.music[GetSongIndex()].BPM;
		
		// The tabs show the three songs of the selected set, entries set*3 to set*3+2; with set 2
		// that is entries 3, 4 and 5.
		songTabName[0].text = string.Empty + dataManager.musicConfig.music[selectedSet * 3 + 0].ShortName;
		songTabName[1].text = string.Empty + dataManager.musicConfig.music[selectedSet * 3 + 1].ShortName;
		songTabName[2].text = string.Empty + dataManager.musicConfig.music[selectedSet * 3 + 2].ShortName;
		
		
		songScore.text = "Score\n" + dataManager.player.songList[GetSongIndex()].Score;
		// The song's Star value picks the rank sprite name.
		songRank.spriteName = rank[dataManager.player.songList[GetSongIndex()].Star];
	}
	
	public virtual int GetSongIndex ()
	{
		// Assumes three songs per set: selectedSet 1 with selectedSong 2 gives 1*3+2 = 5.
		return selectedSet * 3 + selectedSong;
	}
	
	public virtual void SelectSong1 ()
	{
		// Taps are ignored while the purchase or tutorial panel is open.
		if (!purchasePanel.active)
			if (!tutorialPanel.active)
			{
				song[0] = 1;
				song[1] = 0;
				song[2] = 0;
				
				selectedSong = 0;
				
				SetSpriteSong();
				// Leaderboard requests are made only while the login flag exists.
				if (PlayerPrefs.HasKey("loginFacebook"))
				{
					if (mode == 0)
						leaderboardManager.RequestWorldRank();
					else
						leaderboardManager.RequestFriendsRank();
				}
			}
	}
	
	public virtual void SelectSong2 ()
	{
		if (!purchasePanel.active)
			if (!tutorialPanel.active)
			{
				song[0] = 0;
				song[1] = 1;
				song[2] = 0;
				
				selectedSong = 1;
				
				SetSpriteSong();
				if (PlayerPrefs.HasKey("loginFacebook"))
				{
					if (mode == 0)
						leaderboardManager.RequestWorldRank();
					else
						leaderboardManager.RequestFriendsRank();
				}
			}
	}
	
	public virtual void SelectSong3 ()
	{
		if (!purchasePanel.active)
			if (!tutorialPanel.active)
			{
				song[0] = 0;
				song[1] = 0;
				song[2] = 1;
				
				selectedSong = 2;
				
				SetSpriteSong();
				if (PlayerPrefs.HasKey("loginFacebook"))
				{
					if (mode == 0)
						leaderboardManager.RequestWorldRank();
					else
						leaderboardManager.RequestFriendsRank();
				}
			}
	}
	
	public virtual void SetSpriteSong ()
	{
		for (int i = 0; i < song.Length; i++)
		{
			// A value of 1 marks the selected tab with the songbox-bg-0 background; any other
			// value gets songbox-bg-1.
			if (song[i] == 0)
			{
				songTab[i].spriteName = "songbox-bg-1";
			}
			else if (song[i] == 1)
			{
				songTab[i].spriteName = "songbox-bg-0";
			}
			else
			{
				songTab[i].spriteName = "songbox-bg-1";
			}
		}
	}
	
	public virtual void SelectPack1 ()
	{
		if (!purchasePanel.active)
			if (!tutorialPanel.active)
			{
				packSong[0] = 1;
				packSong[1] = 0;
				packSong[2] = 0;
				
				// set-icon-1 marks the selected set, set-icon-0 an owned set that isn't selected,
				// and set-icon-2 a set not bought, whose number object is hidden.
				packTab[0].spriteName = "set-icon-1";
				packNum[0].active = true;
				
				
				// Ownership is stored as a string, and only the exact text "true" counts as
				// bought.
				if (dataManager.player.HaveBuySet2 == "true")
				{
					packTab[1].spriteName = "set-icon-0";
					packNum[1].active = true;
				}
				else
				{
					packTab[1].spriteName = "set-icon-2";
					packNum[1].active = false;
				}
				
				if (dataManager.player.HaveBuySet3 == "true")
				{
					packTab[2].spriteName = "set-icon-0";
					packNum[2].active = true;
				}
				else
				{
					packTab[2].spriteName = "set-icon-2";
					packNum[2].active = false;
				}
				
				
				selectedSet = 0;
				
				// Every pack selection resets to the set's first song.
				SelectSong1();
			}
	}
	
	public virtual void SelectPack2 ()
	{
		if (!purchasePanel.active)
			if (!tutorialPanel.active)
			{
				// Without set 2, the tap calls LoginFacebook instead, which matches the login
				// label's offer of set 2 for free.
				if (dataManager.player.HaveBuySet2 == "true")
				{
					packSong[0] = 0;
					packSong[1] = 1;
					packSong[2] = 0;
					
					packTab[0].spriteName = "set-icon-0";
					packNum[0].active = true;
					
					
					
					packTab[1].spriteName = "set-icon-1";
					packNum[1].active = true;
					
					
					if (dataManager.player.HaveBuySet3 == "true")
					{
						packTab[2].spriteName = "set-icon-0";
						packNum[2].active = true;
					}
					else
					{
						packTab[2].spriteName = "set-icon-2";
						packNum[2].active = false;
					}
					
					selectedSet = 1;
					
					SelectSong1();
				}
				else
				{
					leaderboardManager.LoginFacebook();
				}
			}
	}
	
	public virtual void SelectPack3 ()
	{
		if (!purchasePanel.active)
			if (!tutorialPanel.active)
				if (dataManager.player.HaveBuySet3 == "true")
				{
					packSong[0] = 0;
					packSong[1] = 0;
					packSong[2] = 1;
					
					packTab[0].spriteName = "set-icon-0";
					packNum[0].active = true;
					
					
					if (dataManager.player.HaveBuySet2 == "true")
					{
						packTab[1].spriteName = "set-icon-0";
						packNum[1].active = true;
					}
					else
					{
						packTab[1].spriteName = "set-icon-2";
						packNum[1].active = false;
					}
					
					packTab[2].spriteName = "set-icon-1";
					packNum[2].active = true;
					
					selectedSet = 2;
					
					SelectSong1();
				}
	}
	
	/// <summary>
	/// Being an iterator, none of this runs unless it is started as a coroutine; the tutorial shows
	/// only while ShowTutorial is the string "true".
	/// </summary>
	public virtual IEnumerator LetsDance ()
	{
		if (!purchasePanel.active)
			if (!tutorialPanel.active)
			{
				if (dataManager.player.ShowTutorial == "true")
				{
					yield return new WaitForSeconds(0.3f);
					
					tutorialPanel.SetActiveRecursively(true);
				}
				else
				{
					StartCoroutine_Auto(LoadGamePlay());
				}
			}
	}
	
	/// <summary>
	/// Flips ShowTutorial between "true" and "false", shows box2 for off and box1 for on, and saves
	/// the profile on each toggle.
	/// </summary>
	public virtual void CheckBoxTutorial ()
	{
		if (dataManager.player.ShowTutorial == "true")
		{
			dataManager.player.ShowTutorial = "false";
			checkBox.spriteName = "box2";
			
			
			
			dataManager.SaveProfile();
		}
		else
		{
			dataManager.player.ShowTutorial = "true";
			checkBox.spriteName = "box1";
			
			
			
			dataManager.SaveProfile();
		}
	}
	
	public virtual void OkTutorial ()
	{
		iTween.PunchScale(okButton, new Vector3(50, 50, 0), 0.5f);
		// Loads the stage whatever the checkbox says; the checkbox only affects later LetsDance
		// calls.
		StartCoroutine_Auto(LoadGamePlay());
	}
	
	public virtual void CloseInApp ()
	{
		// Moves the product panel to z 1000, and OpenInApp moves it back to z -147.
		Vector3 panelPosition = productPanel.transform.localPosition;
		panelPosition.z = 1000;
		productPanel.transform.localPosition = panelPosition;
		
		purchasePanel.SetActiveRecursively(false);
		productPanel.SetActiveRecursively(false);
		
		// Runs after the panels are deactivated because every SelectPack method ignores taps while
		// purchasePanel is active; this redraws set icons from the current ownership flags.
		SetSelectPack();
	}
	
	public virtual void OpenInApp ()
	{
		Vector3 panelPosition = productPanel.transform.localPosition;
		panelPosition.z = -147;
		productPanel.transform.localPosition = panelPosition;
		
		purchasePanel.SetActiveRecursively(true);
		productPanel.SetActiveRecursively(true);
	}
	
	public virtual void ShowMoreGame ()
	{
		AdManager.ShowMoreGame();
	}
	
	public virtual IEnumerator LoadGamePlay ()
	{
		// The one-second wait lets the fade to black finish before the scene changes.
		fadeOut = true;
		
		yield return new WaitForSeconds(1f);
		
		
		AdManager.ShowAd();
		StopAllCoroutines();
		
		// Passes the chosen index to the loaded scene, and index 5 loads "stage6".
		ScoreManager.playingMusicID = GetSongIndex();
		
		Application.LoadLevel("stage" + (GetSongIndex() + 1));
	}
	
	public virtual void SetSelectPack ()
	{
		// Any selectedSet outside 0 to 2 falls back to set 1; an unowned set 2 triggers
		// LoginFacebook, and an unowned set 3 changes nothing.
		if (selectedSet == 0)
		{
			SelectPack1();
		}
		else if (selectedSet == 1)
		{
			SelectPack2();
		}
		else if (selectedSet == 2)
		{
			SelectPack3();
		}
		else
		{
			SelectPack1();
		}
	}
}
