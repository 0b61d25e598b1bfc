// The game's levels, built in code as its scenes were: the objects, names and inspector values that the
// scripts look up, with blank placeholder textures, clips and animations that carry only a name.
using UnityEngine;

/// <summary>
/// Builds each level's objects while Engine.Load has loading set, so AddComponent wakes nothing
/// here. Load then wakes every object and sends OnLevelWasLoaded, so the fields assigned below are
/// set before any Awake or OnEnable runs.
/// </summary>
public static class Levels
{
	/// <summary>
	/// Any name other than the four listed must be "stage" and a number: "stage3" gives
	/// Substring(5) = "3" and then Stage(3). A name shorter than five characters throws
	/// ArgumentOutOfRangeException, and "stageX" throws FormatException, both after the listeners
	/// are made.
	/// </summary>
	public static void Build(string level)
	{
		Listeners();
		if (level == "title")
			Title();
		else if (level == "menu")
			Menu();
		else if (level == "result")
			Result();
		else if (level == "ads")
		{
			// "ads" builds no scene of its own. Engine.Load clears pendingLevel before it calls
			// Build, so the "menu" requested here stays pending and is loaded at the end of the
			// next frame.
			AdManager.ShowInterstitial();
			Application.LoadLevel("menu");
		}
		else
			Stage(int.Parse(level.Substring("stage".Length)));
	}

	static GameObject Obj(string name, GameObject parent = null)
	{
		// The constructor adds the object to Engine.objects, so it joins the level being built
		// with no further step.
		GameObject g = new GameObject(name);
		if (parent != null)
			g.transform.parent = parent.transform;
		return g;
	}

	static T Add<T>(GameObject g) where T : Component { return (T)g.AddComponent(typeof(T)); }

	/// <summary>
	/// Program.Show prints this name for a visible GUITexture, and the name is all that tells these
	/// placeholders apart.
	/// </summary>
	static Texture2D Tex(string name) { return new Texture2D { name = name }; }

	static AudioClip Clip(string name) { return new AudioClip { name = name }; }

	// a GUITexture centred at (x, y) of the screen, size wide and high, in screen fractions
	static GameObject Gui(string name, float x, float y, float size, string texture, GameObject parent = null)
	{
		GameObject g = Obj(name, parent);
		// GUITexture.HitTest compares these same fractions. On the 800 by 480 screen, StartBtn at
		// (0.5, 0.25) with size 0.2 is hit by fingers with x from 320 to 480 and y from 72 to 168
		// pixels. The tap command sends its centre, (400, 120).
		g.transform.position = new Vector3(x, y, 0);
		g.transform.localScale = new Vector3(size, size, 1);
		Add<GUITexture>(g).texture = Tex(texture);
		return g;
	}

	static UILabel Label(string name, GameObject parent = null) { return Add<UILabel>(Obj(name, parent)); }

	// every level that can be loaded first holds them; their own checks keep one of each
	static void Listeners()
	{
		Add<DataManager>(Obj("DatabaseListener"));
		GameObject facebook = Obj("FacebookListener");
		Add<FacebookUtil>(facebook);
		Add<PushManager>(facebook);
		GameObject ads = Obj("AdListener");
		Add<StatManager>(ads);
		Add<PersistentObject>(ads);
	}

	static void Title()
	{
		Add<Camera>(Obj("Main Camera"));
		Obj("3DObjects");
		TitleLogic logic = Add<TitleLogic>(Obj("TitleLogic"));
		logic.marker1 = Obj("Marker1");
		logic.marker2 = Obj("Marker2");
		logic.marker3 = Obj("Marker3");
		logic.marker4 = Obj("Marker4");
		logic.marker2.transform.position = new Vector3(2, 1, -5);
		logic.marker3.transform.position = new Vector3(0, 2, -8);
		logic.marker4.transform.position = new Vector3(0, 1, -3);
		logic.lookAtTarget = Obj("LookAtTarget");
		logic.flashObj = Gui("Flash", 0.5f, 0.5f, 1, "flash");
		// Alpha 0 keeps the flash out of Show, which lists only textures with alpha above zero,
		// until something raises it.
		logic.flashObj.guiTexture.color = new Color(1, 1, 1, 0);
		logic.menuObj = Gui("Logo", 0.5f, 0.7f, 0.5f, "logo");
		logic.startObj = Gui("StartBtn", 0.5f, 0.25f, 0.2f, "start-button");
		ChangeToScene start = Add<ChangeToScene>(logic.startObj);
		start.levelName = "menu";
		// Both scripts start disabled, so neither subscribes to OnFingerUp and taps do nothing
		// until they are enabled. Because enabled is false when Load wakes the object, no OnEnable
		// is sent then.
		start.enabled = false;
		Add<ButtonBehavior>(logic.startObj).enabled = false;
	}

	static void Menu()
	{
		MenuManager m = Add<MenuManager>(Obj("MenuManager"));
		m.songTab = new UISprite[3];
		m.songTabName = new UILabel[3];
		m.packTab = new UISprite[3];
		m.packNum = new GameObject[3];
		m.packTabObj = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			m.songTab[i] = Add<UISprite>(Obj("SongTab" + (i + 1)));
			// All three labels are named SongTabName, so the parent in a path such as
			// "SongTab2/SongTabName" is what picks one out.
			m.songTabName[i] = Label("SongTabName", m.songTab[i].gameObject);
			m.packTabObj[i] = Obj("PackTab" + (i + 1));
			m.packTab[i] = Add<UISprite>(m.packTabObj[i]);
			UILabel number = Label("PackNum", m.packTabObj[i]);
			number.text = "" + (i + 1);
			m.packNum[i] = number.gameObject;
		}
		m.songName = Label("SongName");
		m.songGenre = Label("SongGenre");
		m.songBPM = Label("SongBPM");
		m.songScore = Label("SongScore");
		m.songRank = Add<UISprite>(Obj("SongRank"));
		// Six names, one for each rank from 0 to 5 that ScoreManager.CheckRank can return.
		m.rank = new string[] { "star-0", "star-1", "star-2", "star-3", "star-4", "star-5" };
		m.loginLabel = Label("LoginLabel");
		m.letsDance = Obj("LetsDance");
		m.blackscreen = new Material();
		// The order matters: product i below gets productID[i] and titles[i], so Product1 is Set 2
		// and Product3 removes ads.
		m.productID = new string[] { "gesturedance.set2", "gesturedance.set3", "gesturedance.removead" };
		m.purchasePanel = Obj("PurchasePanel");
		Add<PurchaseBox>(Obj("PurchaseBox", m.purchasePanel));
		m.productPanel = Obj("ProductPanel");
		string[] titles = { "Set 2", "Set 3", "Remove ads" };
		for (int i = 0; i < 3; i++)
		{
			// The products go down the screen at y 0.7, 0.5 and 0.3.
			GameObject product = Gui("Product" + (i + 1), 0.5f, 0.7f - 0.2f * i, 0.15f, "product-button");
			foreach (string part in new string[] { "ProductTitle", "ProductDesc", "ProductPrice" })
				Add<GUIText>(Obj(part, product));
			Add<PurchaseBtn>(product).SetInfo(m.productID[i], titles[i], "Three more songs|to dance to", 0.99f);
			// As a child of ProductPanel, the product is destroyed with the panel: Load destroys
			// only root objects, and DestroyImmediate recurses into their children.
			product.transform.parent = m.productPanel.transform;
		}
		m.tutorialPanel = Obj("TutorialPanel");
		m.checkBox = Add<UISprite>(Obj("CheckBox", m.tutorialPanel));
		m.checkBox.spriteName = "box1";
		m.okButton = Obj("OkButton", m.tutorialPanel);
		// The panel is deactivated while the level is still being built, so no OnDisable is sent
		// and Load's Wake skips it. Its scripts get Awake only when it is activated, and
		// GameObject.Find cannot reach OkButton or CheckBox until then.
		m.tutorialPanel.SetActiveRecursively(false);
		GameObject leaderboard = Obj("LeaderboardManager");
		Add<LeaderboardManager>(leaderboard);
		Add<Leaderboard>(leaderboard);
	}

	static GameObject Dancer(string name, string[] animationSet)
	{
		GameObject dancer = Obj(name);
		// Reading animation[clip] registers a placeholder state of that name, so every name in
		// animationSet exists and starts disabled.
		Animation animation = Add<Animation>(dancer);
		foreach (string clip in animationSet)
			animation[clip].enabled = false;
		return dancer;
	}

	/// <summary>
	/// The stage number picks the names: Stage(2) uses the clip "song2" and the config
	/// "Stage/stage2".
	/// </summary>
	static void Stage(int n)
	{
		GameObject logic = Obj("Logic");
		GameObject blackscreen = Gui("BlackScreen", 0.5f, 0.5f, 1, "black");
		blackscreen.guiTexture.color = new Color(0, 0, 0, 0);
		Add<StageInOut>(logic).blackscreen = blackscreen;
		// MusicList.PlaySong looks up a clip by name and plays it on this object's AudioSource, so
		// only "song" plus n can play here.
		Add<MusicList>(logic).musicList = new AudioClip[] { Clip("song" + n) };
		Add<AudioSource>(logic);
		string[] animationSet = { "idle", "dance1", "dance2", "dance3" };
		Dance dance = Add<Dance>(Dancer("Dancer", animationSet));
		dance.mainCharacter = true;
		dance.animationSet = animationSet;
		dance.configFile = "Stage/stage" + n;
		// Guides start at this object, near the top of the screen. GenerateAction moves them to
		// the object it finds by the name "Active Area", made below. The seven textures cover pose
		// IDs 0 to 6.
		GenerateAction guide = Add<GenerateAction>(Gui("Action Guide", 0.5f, 0.9f, 0.2f, "guide-start"));
		guide.poseTextures = new Texture2D[7];
		for (int i = 0; i < 7; i++)
			guide.poseTextures[i] = Tex("pose-" + i);
		guide.correctTexture = Tex("hit");
		guide.wrongTexture = Tex("miss");
		ChangeByInput area = Add<ChangeByInput>(Gui("Active Area", 0.5f, 0.15f, 0.2f, "key-0"));
		area.changeTextureList = new Texture2D[7];
		for (int i = 0; i < 7; i++)
			area.changeTextureList[i] = Tex("key-" + i);
		BattleManager battle = Add<BattleManager>(Obj("BattleManager"));
		battle.navControlCompP1 = Add<NavigatorControl>(Dancer("Navigator1", animationSet));
		battle.navControlCompP2 = Add<NavigatorControl>(Dancer("Navigator2", animationSet));
	}

	static void Result()
	{
		ResultLogic r = Add<ResultLogic>(Obj("ResultLogic"));
		Add<AudioSource>(r.gameObject);
		// A y of -1 puts the board's centre below the screen at first.
		r.boardObj = Gui("Board", 0.45f, -1, 0.8f, "board");
		r.popStar = Gui("PopStar", 0, 0, 0.05f, "pop-star");
		r.popStar.active = false;
		r.rankObj = Gui("Rank", 0.3f, 0.3f, 0.3f, "star-0");
		r.menuBtn = Gui("MenuButton", 0.85f, 0.1f, 0.15f, "menu-button");
		// The button starts hidden and inert: its texture is out of Show, and ChangeToScene does
		// not listen until both are enabled. When it does, the LoadScreen beside it sends the
		// player to "menu", since levelName stays empty.
		r.menuBtn.guiTexture.enabled = false;
		Add<ChangeToScene>(r.menuBtn).enabled = false;
		Add<LoadScreen>(r.menuBtn).nextScene = "menu";
		// Rank already shows star-0, so only ranks 1 to 5 need a texture here.
		r.star1 = Tex("star-1");
		r.star2 = Tex("star-2");
		r.star3 = Tex("star-3");
		r.star4 = Tex("star-4");
		r.star5 = Tex("star-5");
		r.cheer0 = Clip("cheer0");
		r.cheer1 = Clip("cheer1");
		r.cheer2 = Clip("cheer2");
		r.cheer3 = Clip("cheer3");
		r.cheer4 = Clip("cheer4");
		r.cheer5 = Clip("cheer5");
		r.ping = Clip("ping");
		foreach (string text in new string[] { "HitText", "MissText", "ComboText", "ScoreText" })
			Add<GUIText>(Obj(text)).enabled = false;
	}
}
