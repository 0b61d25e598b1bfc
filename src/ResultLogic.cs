/*
 * Drives the results screen after a song. Start ends the stats session and hides the banner. It
 * then saves a new best score with its star rank, uploads scores when LogInFB is set, and checks
 * set unlocks and achievements. Update reveals hit, miss, combo and score one second apart, then
 * adds one star per second up to the earned rank, plays the cheer and enables the menu button.
 * Shared state comes from DataManager, FacebookUtil and StatManager, found by GameObject name, and
 * from the static ScoreManager.
 */
using UnityEngine;

[System.Serializable]
public class ResultLogic : MonoBehaviour {
	
	public GameObject boardObj;
	public GameObject popStar;
	public GameObject rankObj;
	public GameObject menuBtn;
	public Texture2D star1;
	public Texture2D star2;
	public Texture2D star3;
	public Texture2D star4;
	public Texture2D star5;
	public AudioClip cheer0;
	public AudioClip cheer1;
	public AudioClip cheer2;
	public AudioClip cheer3;
	public AudioClip cheer4;
	public AudioClip cheer5;
	public AudioClip ping;
	private float timer = 0f;
	/// <summary>
	/// Reveal stage counter: steps 0 to 3 show the stat lines and steps 4 to 8 add stars. The
	/// else-if chain advances it at most once per frame.
	/// </summary>
	private int step = 0;
	private float popStarPosX = 0.8f;
	private GUITexture rankComp;
	private GUITexture menuComp;
	private ChangeToScene menuChangeScene;
	private int rank;
	private bool showMoreStar = true;
	private DataManager dm;
	private FacebookUtil fu;
	private StatManager sm;
	
	public virtual void  Start() {
		dm = (DataManager)GameObject.Find("DatabaseListener").GetComponent(typeof(DataManager));
		fu = (FacebookUtil)GameObject.Find("FacebookListener").GetComponent(typeof(FacebookUtil));
		sm = (StatManager)GameObject.Find("AdListener").GetComponent(typeof(StatManager));
		sm.EndSession();
		AdManager.HideAd();
		iTween.MoveTo(boardObj, iTween.Hash("position", new Vector3(0.45f, 0.05f, 0f), "time", 1, "easetype", "easeOutQuad"));
		iTween.FadeTo(rankObj, iTween.Hash("alpha", 1, "time", 3, "easetype", "easeOutQuad", "delay", 1));
		rankComp = (GUITexture)rankObj.GetComponent("GUITexture");
		menuComp = (GUITexture)menuBtn.GetComponent("GUITexture");
		menuChangeScene = (ChangeToScene)menuBtn.GetComponent("ChangeToScene");
		// While either extra set is still locked, the menu button's next scene becomes "ads".
		if (dm.player.HaveBuySet2 == "false" || dm.player.HaveBuySet3 == "false")
		{
			LoadScreen loadScreen = (LoadScreen)GameObject.Find("MenuButton").GetComponent("LoadScreen");
			loadScreen.nextScene = "ads";
		}
		rank = ScoreManager.CheckRank(ScoreManager.totalScore, ScoreManager.GetMaxScore());
		dm.player.TotalPlay = dm.player.TotalPlay + 1;
		// Only a higher score replaces the stored one together with its star. For example, a
		// stored 800 and a new 750 keep 800 and its old star.
		if (dm.player.songList[ScoreManager.playingMusicID].Score < ScoreManager.totalScore)
		{
			dm.player.songList[ScoreManager.playingMusicID].Score = ScoreManager.totalScore;
			dm.player.songList[ScoreManager.playingMusicID].Star = rank;
			dm.SaveProfile();
		}
		if (PlayerPrefs.HasKey("LogInFB"))
		{
			WWWForm form;
			WWW post;
			// Every song with a positive score is posted, not only the one just played. IDs are
			// sent minus one, so song 1 goes as 0. The requests are started and not awaited.
			foreach (Song song in dm.player.songList)
			{
				if (song.Score > 0)
				{
					form = new WWWForm();
					form.AddField( "fbid", fu.meId);
					form.AddField( "song" , (song.ID - 1) );
					form.AddField( "score", (song.Score) );
					post = new WWW("http://www.game-host.example/api/leaderboard/submit", form);
				}
			}
		}
		ReportToGameCenter();
	}
	
	public virtual void  ReportToGameCenter() {
		int totalScore = 0;
		for (int i = 0; i < 9; i++)
		{
			totalScore += dm.player.songList[i].Score;
		}
		int star5c = 0;
		// star5c counts 5-star songs among the first nine. For example, a count of five unlocks
		// set 2 (3 or more) but not set 3 (6 or more).
		for (int i = 0; i < 9; i++)
		{
			if (dm.player.songList[i].Star == 5)
			{
				star5c++;
			}
		}
		if (star5c >= 3)
		{
			dm.player.HaveBuySet2 = "true";
			dm.SaveProfile();
		}
		if (star5c >= 6)
		{
			dm.player.HaveBuySet3 = "true";
			dm.SaveProfile();
		}
		string achievementCode = "th.co.dralano.gesturedance.thefirststep";
		// Each achievement is added to achieveList before posting, so it is awarded once even if
		// PostAchievement returns false while offline.
		if (dm.player.TotalPlay == 1
			&& !dm.player.achieveList.Contains(achievementCode))
		{
			dm.player.achieveList.Add(achievementCode);
			fu.PostAchievement(1);
		}
		achievementCode = "th.co.dralano.gesturedance.stagemaster";
		// Stage Master and Starlet test equality, so each is awarded only when this check runs
		// while the count is exactly 1 or exactly 3.
		if (star5c == 1
			&& !dm.player.achieveList.Contains(achievementCode))
		{
			dm.player.achieveList.Add(achievementCode);
			fu.PostAchievement(2);
		}
		achievementCode = "th.co.dralano.gesturedance.perfectionist";
		// This compares the run just played against the maximum, not the stored best.
		if (ScoreManager.totalScore >= ScoreManager.GetMaxScore()
			&& !dm.player.achieveList.Contains(achievementCode))
		{
			dm.player.achieveList.Add(achievementCode);
			fu.PostAchievement(3);
		}
		achievementCode = "th.co.dralano.gesturedance.starlet";
		if (star5c == 3
			&& !dm.player.achieveList.Contains(achievementCode))
		{
			dm.player.achieveList.Add(achievementCode);
			fu.PostAchievement(4);
		}
		achievementCode = "th.co.dralano.gesturedance.dancingstar";
		if (star5c == 9
			&& !dm.player.achieveList.Contains(achievementCode))
		{
			dm.player.achieveList.Add(achievementCode);
			fu.PostAchievement(5);
		}
		dm.SaveProfile();
	}
	
	public virtual void  Update() {
		// Each stage needs both its time mark and the current step. With rank 2, stars 1 and 2
		// appear at 5s and 6s, the cheer plays at 6s, and steps 6 to 8 never run.
		if (timer > 1f && step == 0)
		{
			Object.Instantiate(popStar, new Vector3(popStarPosX, 0.47f, 2f), Quaternion.identity);
			GameObject obj = GameObject.Find("HitText");
			GUIText comp = (GUIText)obj.GetComponent("GUIText");
			obj.transform.position = new Vector3(0.8f, 0.46f, 1f);
			comp.text = ScoreManager.hitCount.ToString();
			comp.enabled = true;
			step++;
		}
		else if (timer > 2f && step == 1)
		{
			Object.Instantiate(popStar, new Vector3(popStarPosX, 0.37f, 2f), Quaternion.identity);
			GameObject obj = GameObject.Find("MissText");
			GUIText comp = (GUIText)obj.GetComponent("GUIText");
			obj.transform.position = new Vector3(0.8f, 0.37f, 1f);
			comp.text = ScoreManager.missCount.ToString();
			comp.enabled = true;
			step++;
		}
		else if (timer > 3f && step == 2)
		{
			Object.Instantiate(popStar, new Vector3(popStarPosX, 0.27f, 2f), Quaternion.identity);
			GameObject obj = GameObject.Find("ComboText");
			GUIText comp = (GUIText)obj.GetComponent("GUIText");
			obj.transform.position = new Vector3(0.8f, 0.28f, 1f);
			comp.text = ScoreManager.maxCombo.ToString();
			comp.enabled = true;
			step++;
		}
		else if (timer > 4f && step == 3)
		{
			Object.Instantiate(popStar, new Vector3(popStarPosX, 0.18f, 2f), Quaternion.identity);
			GameObject obj = GameObject.Find("ScoreText");
			GUIText comp = (GUIText)obj.GetComponent("GUIText");
			obj.transform.position = new Vector3(0.8f, 0.19f, 1f);
			comp.text = ScoreManager.totalScore.ToString();
			comp.enabled = true;
			// Rank 0 ends the sequence here without showing any star.
			if (rank == 0)
			{
				showMoreStar = false;
				ActiveMenuButton();
				this.audio.PlayOneShot(cheer0);
			}
			step++;
		}
		else if (timer > 5f && step == 4 && showMoreStar)
		{
			if (rank == 1)
			{
				showMoreStar = false;
				ActiveMenuButton();
				this.audio.PlayOneShot(cheer1);
			}
			rankComp.texture = star1;
			this.audio.PlayOneShot(ping);
			step++;
		}
		else if (timer > 6f && step == 5 && showMoreStar)
		{
			if (rank == 2)
			{
				showMoreStar = false;
				ActiveMenuButton();
				this.audio.PlayOneShot(cheer2);
			}
			rankComp.texture = star2;
			this.audio.PlayOneShot(ping);
			step++;
		}
		else if (timer > 7f && step == 6 && showMoreStar)
		{
			if (rank == 3)
			{
				showMoreStar = false;
				ActiveMenuButton();
				this.audio.PlayOneShot(cheer3);
			}
			rankComp.texture = star3;
			this.audio.PlayOneShot(ping);
			step++;
		}
		else if (timer > 8f && step == 7 && showMoreStar)
		{
			if (rank == 4)
			{
				showMoreStar = false;
				ActiveMenuButton();
				this.audio.PlayOneShot(cheer4);
			}
			rankComp.texture = star4;
			this.audio.PlayOneShot(ping);
			step++;
		}
		else if (timer > 9f && step == 8 && showMoreStar)
		{
			// This is reached only when no rank from 0 to 4 matched earlier.
			ActiveMenuButton();
			this.audio.PlayOneShot(cheer5);
			rankComp.texture = star5;
			this.audio.PlayOneShot(ping);
			step++;
		}
		// The timer advances after the checks, so each stage fires on the frame after its mark is
		// crossed.
		timer += Time.deltaTime;
	}
	
	public virtual void  ActiveMenuButton() {
		menuComp.enabled = true;
		menuChangeScene.enabled = true;
	}
	
	public virtual void  Main() {
	}
}
