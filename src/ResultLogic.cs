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
	private float timer = (float)(0);
	private int step = (int)(0);
	private float popStarPosX = (float)(0.8);
	private GUITexture rankComp;
	private GUITexture menuComp;
	private ChangeToScene menuChangeScene;
	private int rank;
	private bool showMoreStar = true;
	private DataManager dm;
	private FacebookUtil fu;
	private StatManager sm;
	
	public virtual void  Start() {
		dm = ((DataManager)(GameObject.Find(((System.String)"DatabaseListener")).GetComponent(typeof(DataManager))) );
		fu = ((FacebookUtil)(GameObject.Find(((System.String)"FacebookListener")).GetComponent(typeof(FacebookUtil))) );
		sm = ((StatManager)(GameObject.Find(((System.String)"AdListener")).GetComponent(typeof(StatManager))) );
		sm.EndSession();
		AdManager.HideAd();
		iTween.MoveTo(boardObj, iTween .Hash(new object[]{"position", new Vector3((float)(0.45), (float)(0.05), (float)(0)), "time", (int)(1), "easetype", "easeOutQuad"}));
		iTween.FadeTo(rankObj, iTween .Hash(new object[]{"alpha", (int)(1), "time", (int)(3), "easetype", "easeOutQuad", "delay", (int)(1)}));
		rankComp = ((GUITexture)(rankObj.GetComponent(((System.String)"GUITexture"))) );
		menuComp = ((GUITexture)(menuBtn.GetComponent(((System.String)"GUITexture"))) );
		menuChangeScene = ((ChangeToScene)(menuBtn.GetComponent(((System.String)"ChangeToScene"))) );
		if (dm.player.HaveBuySet2 == "false" || dm.player.HaveBuySet3 == "false")
		{
			LoadScreen loadScreen = ((LoadScreen)(GameObject.Find("MenuButton").GetComponent("LoadScreen")) );
			loadScreen.nextScene = "ads";
		}
		rank = ScoreManager.CheckRank(ScoreManager.totalScore, ScoreManager.GetMaxScore());
		dm.player.TotalPlay = dm.player.TotalPlay + 1;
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
		int i;
		int totalScore;
		i = 0;
		totalScore = 0;
		for (;i<9;i++)
		{
			totalScore += dm.player.songList[i].Score;
		}
		int star5c = 0;
		i = 0;
		for (;i<9;i++)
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
		string achievementCode;
		achievementCode = "th.co.dralano.gesturedance.thefirststep";
		if (dm.player.TotalPlay == 1
			&& !dm.player.achieveList.Contains(achievementCode))
		{
			dm.player.achieveList.Add(achievementCode);
			fu.PostAchievement(1);
		}
		achievementCode = "th.co.dralano.gesturedance.stagemaster";
		if (star5c == 1
			&& !dm.player.achieveList.Contains(achievementCode))
		{
			dm.player.achieveList.Add(achievementCode);
			fu.PostAchievement(2);
		}
		achievementCode = "th.co.dralano.gesturedance.perfectionist";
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
		if (timer > (float)1 && step == (int)(0))
		{
			Object.Instantiate(popStar, new Vector3(popStarPosX, (float)(0.47), (float)(2)), Quaternion.identity);
			GameObject obj = GameObject.Find("HitText");
			GUIText comp = ((GUIText)(obj.GetComponent(((System.String)"GUIText"))) );
			obj.transform.position = new Vector3((float)(0.8), (float)(0.46), (float)(1));
			comp.text = ScoreManager.hitCount.ToString();
			comp.enabled = true;
			step++;
		}
		else if (timer > (float)2 && step == (int)(1))
		{
			Object.Instantiate(popStar, new Vector3(popStarPosX, (float)(0.37), (float)(2)), Quaternion.identity);
			GameObject obj = GameObject.Find("MissText");
			GUIText comp = ((GUIText)(obj.GetComponent(((System.String)"GUIText"))) );
			obj.transform.position = new Vector3((float)(0.8), (float)(0.37), (float)(1));
			comp.text = ScoreManager.missCount.ToString();
			comp.enabled = true;
			step++;
		}
		else if (timer > (float)3 && step == (int)(2))
		{
			Object.Instantiate(popStar, new Vector3(popStarPosX, (float)(0.27), (float)(2)), Quaternion.identity);
			GameObject obj = GameObject.Find("ComboText");
			GUIText comp = ((GUIText)(obj.GetComponent(((System.String)"GUIText"))) );
			obj.transform.position = new Vector3((float)(0.8), (float)(0.28), (float)(1));
			comp.text = ScoreManager.maxCombo.ToString();
			comp.enabled = true;
			step++;
		}
		else if (timer > (float)4 && step == (int)(3))
		{
			Object.Instantiate(popStar, new Vector3(popStarPosX, (float)(0.18), (float)(2)), Quaternion.identity);
			GameObject obj = GameObject.Find("ScoreText");
			GUIText comp = ((GUIText)(obj.GetComponent(((System.String)"GUIText"))) );
			obj.transform.position = new Vector3((float)(0.8), (float)(0.19), (float)(1));
			comp.text = ScoreManager.totalScore.ToString();
			comp.enabled = true;
			if (rank == 0)
			{
				showMoreStar = false;
				ActiveMenuButton();
				this.audio.PlayOneShot(cheer0);
			}
			step++;
		}
		else if (timer > (float)5 && step == (int)(4) && showMoreStar)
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
		else if (timer > (float)6 && step == (int)(5) && showMoreStar)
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
		else if (timer > (float)7 && step == (int)(6) && showMoreStar)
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
		else if (timer > (float)8 && step == (int)(7) && showMoreStar)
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
		else if (timer > (float)9 && step == (int)(8) && showMoreStar)
		{
			ActiveMenuButton();
			this.audio.PlayOneShot(cheer5);
			rankComp.texture = star5;
			this.audio.PlayOneShot(ping);
			step++;
		}
		timer += Time.deltaTime;
	}
	
	public virtual void  ActiveMenuButton() {
		menuComp.enabled = true;
		menuChangeScene.enabled = true;
	}
	
	public virtual void  Main() {
	}
}
