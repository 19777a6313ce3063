// Stand-in for the Unity player's scenes and prefabs: builds each level's objects, the objects that
// its scripts reach through their fields, names, tags and Resources paths, with blank placeholder art.
using System;
using UnityEngine;

public static partial class Levels
{
	// ---- helpers ----
	static GameObject Obj(string name, Vector3 pos, Transform parent = null)
	{
		// pos is a world position even when a parent is given, because it is set through
		// transform.position after the parent.
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		go.transform.position = pos;
		return go;
	}
	/// <summary>
	/// These three loaders ask Resources for the exact type and cast the result.
	/// </summary>
	static Texture2D Tex(string path) { return (Texture2D)Resources.Load(path, typeof(Texture2D)); }
	static Material Mat(string path) { return (Material)Resources.Load(path, typeof(Material)); }
	static AudioClip Snd(string path) { return (AudioClip)Resources.Load(path, typeof(AudioClip)); }
	/// <summary>
	/// Appends 0 to count-1 to the path; for example ("2DImages/map1/bg", 3) gives bg0, bg1 and
	/// bg2. A count of 0 gives an empty array.
	/// </summary>
	static Texture2D[] Texs(string path, int count)
	{
		Texture2D[] t = new Texture2D[count];
		for (int i = 0; i < count; i++) t[i] = Tex(path + i);
		return t;
	}
	static Material[] Mats(string path, int count)
	{
		Material[] m = new Material[count];
		for (int i = 0; i < count; i++) m[i] = Mat(path + i);
		return m;
	}
	static AudioClip[] Snds(string path, int count)
	{
		AudioClip[] a = new AudioClip[count];
		for (int i = 0; i < count; i++) a[i] = Snd(path + i);
		return a;
	}
	/// <summary>
	/// The GUITexture sits at its parent's position, or at the origin without a parent. The pixel
	/// rectangle comes from x, y, w and h. A null tex leaves it with no texture, which Player.Show
	/// skips.
	/// </summary>
	static GUITexture Gui(string name, string tex, float x, float y, float w, float h, Transform parent = null, bool enabled = true)
	{
		GameObject go = Obj(name, parent == null ? Vector3.zero : parent.position, parent);
		GUITexture g = go.AddComponent<GUITexture>();
		g.texture = tex == null ? null : Tex(tex);
		g.pixelInset = new Rect(x, y, w, h);
		g.enabled = enabled;
		return g;
	}
	/// <summary>
	/// Every entry gets the inset (0, 0, w, h) and an indexed name. A non-null tex is indexed too
	/// (tex0, tex1 and so on), while a null tex stays null for all entries.
	/// </summary>
	static GUITexture[] Guis(string name, string tex, int count, float w, float h, Transform parent = null)
	{
		GUITexture[] g = new GUITexture[count];
		for (int i = 0; i < count; i++) g[i] = Gui(name + i, tex == null ? null : tex + i, 0, 0, w, h, parent);
		return g;
	}
	/// <summary>
	/// A box collider, solid unless trigger is true. A MeshRenderer is added only when a material
	/// path is given, so boxes with a null mat show no "mat" line in Player.Show.
	/// </summary>
	static GameObject Box(string name, string mat, Vector3 pos, Vector3 size, Transform parent = null, bool trigger = false)
	{
		GameObject go = Obj(name, pos, parent);
		BoxCollider c = go.AddComponent<BoxCollider>();
		c.size = size;
		c.isTrigger = trigger;
		if (mat != null) go.AddComponent<MeshRenderer>().material = Mat(mat);
		return go;
	}
	/// <summary>
	/// The same as Box, but with a sphere collider of the given radius.
	/// </summary>
	static GameObject Ball(string name, string mat, Vector3 pos, float radius, Transform parent = null, bool trigger = false)
	{
		GameObject go = Obj(name, pos, parent);
		SphereCollider c = go.AddComponent<SphereCollider>();
		c.radius = radius;
		c.isTrigger = trigger;
		if (mat != null) go.AddComponent<MeshRenderer>().material = Mat(mat);
		return go;
	}
	/// <summary>
	/// Returns the new Rigidbody so callers can set its mass or isKinematic. Constraints default to
	/// none.
	/// </summary>
	static Rigidbody Body(GameObject go, bool gravity, RigidbodyConstraints constraints = RigidbodyConstraints.None)
	{
		Rigidbody r = go.AddComponent<Rigidbody>();
		r.useGravity = gravity;
		r.constraints = constraints;
		return r;
	}
	/// <summary>
	/// Loads the clip through Snd as an AudioClip and does not start playing it.
	/// </summary>
	static AudioSource Audio(GameObject go, string clip)
	{
		AudioSource a = go.AddComponent<AudioSource>();
		a.clip = Snd(clip);
		return a;
	}
	/// <summary>
	/// The MainCamera tag is what lets Camera.main, which Player.Show uses, find this camera. At z
	/// -10 it looks toward the scene from in front.
	/// </summary>
	static void Cam(float size)
	{
		GameObject go = Obj("Main Camera", new Vector3(0, 0, -10));
		go.tag = "MainCamera";
		go.AddComponent<Camera>().orthographicSize = size;
	}
	/// <summary>
	/// Engine.Register stores the object under the path that the scripts later load. The same
	/// object is returned so calls can be chained.
	/// </summary>
	static GameObject Prefab(string path, GameObject go) { Engine.Register(path, go); return go; }

	/// <summary>Art and sounds that nothing registered: blank placeholders named after their path.</summary>
	public static UnityEngine.Object Placeholder(string path, Type type)
	{
		// The checks run in order. A "Sounds/" path gives an AudioClip whatever type is asked for,
		// and a "Materials/" path gives a Material; for a path in neither folder, the requested
		// type decides. Prefab paths give null, and everything else becomes a texture sized from
		// its path: "2DImages/number/ranknum3" gives 16 by 24, a /help/ path gives 300 by 240, and
		// any other path gives 64 by 64.
		if (type == typeof(AudioClip) || path.StartsWith("Sounds/")) return new AudioClip { name = path };
		if (type == typeof(Material) || path.StartsWith("Materials/")) return new Material(path);
		if (path.StartsWith("Prefabs/")) return null;
		Texture2D t = path.Contains("/number/") ? new Texture2D(16, 24) : path.Contains("/help/") ? new Texture2D(300, 240) : new Texture2D(64, 64);
		t.name = path;
		return t;
	}

	/// <summary>Builds the named level.</summary>
	public static void Build(string level)
	{
		// An unknown name logs an error and builds nothing.
		switch (level)
		{
			case "intro": Intro(); break;
			case "playername": PlayerName(); break;
			case "mainmenu": MainMenu(); break;
			case "option": Option(); break;
			case "help": Help(); break;
			case "score": Score(); break;
			case "game_up": GameUp(); break;
			case "game_divide": GameDivide(); break;
			case "game_push": GamePush(); break;
			case "game_block": GameBlock(); break;
			case "game_cross": GameCross(); break;
			default: Debug.LogError("no level " + level); break;
		}
	}

	// ---- the prefabs that the scripts load from Resources ----
	public static void RegisterPrefabs()
	{
		// Engine.building stays true for every registration below and is cleared only after
		// RegisterGamePrefabs returns.
		Engine.building = true;
		GameObject go = Obj("num_grp", Vector3.zero);
		NumberControl num = go.AddComponent<NumberControl>();
		// Nine digit GUIs, num0 to num8, each 16 by 24 and with no texture.
		num.m_guiNum = Guis("num", null, 9, 16, 24, go.transform);
		Prefab("Prefabs/common/num_grp", go);

		go = Obj("dlg_pause", Vector3.zero);
		// The pause dialog gets a body with gravity. Its new-score and button GUIs start hidden,
		// and the button starts on frame pause_btn0 of the three in m_imgEffect.
		Body(go, true);
		Audio(go, "Sounds/BUTTON");
		GamePauseDlgCtrl pause = go.AddComponent<GamePauseDlgCtrl>();
		pause.m_guiDlg = Gui("dlg", "2DImages/dialog/dlg_pause", 0, 0, 190, 251, go.transform);
		pause.m_guiNewScore = Gui("newscore", "2DImages/dialog/newscore", 0, 0, 60, 40, go.transform, false);
		pause.m_guiButton = Gui("button", "2DImages/dialog/pause_btn0", 0, 0, 134, 34, go.transform, false);
		pause.m_imgEffect = Texs("2DImages/dialog/pause_btn", 3);
		Prefab("Prefabs/common/dlg_pause", go);

		go = Obj("dlg_gamescore", Vector3.zero);
		// Built like the pause dialog, but with two button frames, score_btn0 and score_btn1.
		Body(go, true);
		Audio(go, "Sounds/BUTTON");
		GameScoreDlgCtrl score = go.AddComponent<GameScoreDlgCtrl>();
		score.m_guiDlg = Gui("dlg", "2DImages/dialog/dlg_gamescore", 0, 0, 190, 235, go.transform);
		score.m_guiNewScore = Gui("newscore", "2DImages/dialog/newscore", 0, 0, 60, 40, go.transform, false);
		score.m_guiIcon = Gui("icon", "2DImages/icons/iconup", 0, 0, 64, 64, go.transform);
		score.m_guiButton = Gui("button", "2DImages/dialog/score_btn0", 0, 0, 146, 40, go.transform, false);
		score.m_imgEffect = Texs("2DImages/dialog/score_btn", 2);
		Prefab("Prefabs/common/dlg_gamescore", go);

		go = Obj("dlg_exitgame", Vector3.zero);
		Audio(go, "Sounds/BUTTON");
		ExitGameDlgCtrl exit = go.AddComponent<ExitGameDlgCtrl>();
		// This dialog is built in world space at z -6. The text's collider is turned off so it
		// takes no taps. The yes and no buttons, at x -1.1 and x 1.1, are kept in no field.
		exit.m_objTxt = Box("text", "Materials/dialog/exit_text", new Vector3(0, 0.6f, -6), new Vector3(4.4f, 1.2f, 0.1f), go.transform);
		exit.m_objTxt.GetComponent<Collider>().enabled = false;
		exit.m_matKorean = Mat("Materials/dialog/exit_text_k");
		exit.m_matChinese = Mat("Materials/dialog/exit_text_c");
		exit.m_matJapaness = Mat("Materials/dialog/exit_text_j");
		Box("button-l", "Materials/dialog/exit_exit", new Vector3(-1.1f, -0.6f, -6), new Vector3(2, 0.8f, 0.1f), go.transform);
		Box("button-r", "Materials/dialog/exit_cancel", new Vector3(1.1f, -0.6f, -6), new Vector3(2, 0.8f, 0.1f), go.transform);
		Prefab("Prefabs/common/dlg_exitgame", go);

		go = Obj("dlg_purchase", Vector3.zero);
		Audio(go, "Sounds/BUTTON");
		PurchaseDlgCtrl purchase = go.AddComponent<PurchaseDlgCtrl>();
		purchase.m_guiDlg = Gui("dlg", "2DImages/dialog/dlg_purchase", 0, 0, 280, 180, go.transform);
		// The purchase and connection-failure dialogs share the YesNo layout.
		purchase.m_guiButtons = YesNo("purchase", go.transform);
		Prefab("Prefabs/common/dlg_purchase", go);

		go = Obj("dlg_connectfail", Vector3.zero);
		Audio(go, "Sounds/BUTTON");
		ConnectFailDlgCtrl fail = go.AddComponent<ConnectFailDlgCtrl>();
		fail.m_guiDlg = Gui("dlg", "2DImages/dialog/dlg_connectfail", 0, 0, 280, 180, go.transform);
		fail.m_guiButtons = YesNo("connectfail", go.transform);
		Prefab("Prefabs/common/dlg_connectfail", go);

		go = Obj("ani_loading", Vector3.zero);
		AniLoading loading = go.AddComponent<AniLoading>();
		loading.m_objSpot = new GameObject[5];
		for (int i = 0; i < 5; i++)
			loading.m_objSpot[i] = Gui("spot" + i, "2DImages/common/loading_spot", 110 + i * 20, 200, 16, 16, go.transform).gameObject;
		// The three dots are part of the path; Score loads the prefab with the same string.
		Prefab("Prefabs/common/ani_loading...", go);

		go = Obj("ani_gameover", Vector3.zero);
		Body(go, true);
		go.AddComponent<AniGameOver>();
		go.AddComponent<MeshRenderer>().material = Mat("Materials/common/gameover");
		Prefab("Prefabs/common/ani_gameover", go);

		// Effect types 2 to 5 for the common effects and 1 for the push dust, each with three
		// frames.
		Prefab("Prefabs/common/eff_touch", Effect("eff_touch", 2, "2DImages/effect/touch", 3));
		Prefab("Prefabs/common/eff_crash", Effect("eff_crash", 3, "2DImages/effect/crash", 3));
		Prefab("Prefabs/common/eff_cloud", Effect("eff_cloud", 4, "2DImages/effect/cloud", 3));
		Prefab("Prefabs/common/eff_water", Effect("eff_water", 5, "2DImages/effect/water", 3));
		Prefab("Prefabs/Game3/push_dust", Effect("push_dust", 1, "2DImages/effect/push_dust", 3));
		// The game prefabs are registered last, before the building flag is cleared.
		RegisterGamePrefabs();
		Engine.building = false;
	}

	// The pressed images of a dialog's yes and no, placed in its 320-wide image.
	static GUITexture[] YesNo(string dialog, Transform parent)
	{
		// Both buttons are 100 wide and start hidden. Yes spans x 30 to 130 and no spans x 150 to
		// 250, within the 320-wide image.
		return new GUITexture[] {
			Gui("yes", "2DImages/dialog/" + dialog + "_yes", 30, 20, 100, 40, parent, false),
			Gui("no", "2DImages/dialog/" + dialog + "_no", 150, 20, 100, 40, parent, false) };
	}

	/// <summary>
	/// The GUITexture starts with no texture. The effect's frames are the path with 0 to count-1
	/// appended, and m_limitTime is 0.1.
	/// </summary>
	static GameObject Effect(string name, int type, string frames, int count)
	{
		GameObject go = Obj(name, Vector3.zero);
		go.AddComponent<GUITexture>();
		AniEffectCtrl e = go.AddComponent<AniEffectCtrl>();
		e.m_EffectType = type;
		e.m_imgEffect = Texs(frames, count);
		e.m_limitTime = 0.1f;
		return go;
	}

	// The ready-start animation: the letters of READY, the start word and the clouds.
	static void ReadyStart(GameObject mgr, bool landscape)
	{
		// Five letters with ReadyLetter scripts stay enabled. The two start words and the three
		// clouds on each side start hidden. All of them are children of this object.
		GameObject go = Obj("ani_readystart", Vector3.zero);
		AniReadyStart a = go.AddComponent<AniReadyStart>();
		a.m_objMgr = mgr;
		a.m_bLandscape = landscape;
		a.m_guiReadyLetters = Guis("letter", "2DImages/ready/letter", 5, 80, 100, go.transform);
		foreach (GUITexture g in a.m_guiReadyLetters) g.gameObject.AddComponent<ReadyLetter>();
		a.m_guiStartWord = Guis("start", "2DImages/ready/start", 2, 240, 100, go.transform);
		a.m_guiCloudLeft = Guis("cloud_l", "2DImages/ready/cloud_l", 3, 120, 80, go.transform);
		a.m_guiCloudRight = Guis("cloud_r", "2DImages/ready/cloud_r", 3, 120, 80, go.transform);
		foreach (GUITexture g in a.m_guiStartWord) g.enabled = false;
		foreach (GUITexture g in a.m_guiCloudLeft) g.enabled = false;
		foreach (GUITexture g in a.m_guiCloudRight) g.enabled = false;
	}

	/// <summary>
	/// A 0.8-square box with the pause material. The caller picks its place.
	/// </summary>
	static GameObject PauseButton(Vector3 pos)
	{
		return Box("pause_btn", "Materials/common/pause", pos, new Vector3(0.8f, 0.8f, 0.1f));
	}

	// ---- menu levels ----
	static void Intro()
	{
		// This is the only level here that creates a CPManager. GameBlock looks one up with
		// FindObjectOfType and casts the result, so one must exist when game_block is built.
		Cam(5);
		GameObject core = Obj("CPManager", Vector3.zero);
		core.AddComponent<CPManager>().m_audioTitle = Snd("Sounds/TITLE");
		GameObject touch = Box("touch_text", "Materials/Menu/touchtext", new Vector3(0, -3, 0), new Vector3(4, 0.6f, 0.1f));
		// The collider is off, so the touch text is never a tap target. IntroManager sits on the
		// text object and holds the background.
		touch.GetComponent<Collider>().enabled = false;
		touch.AddComponent<IntroManager>().m_guiMainBg = Gui("bg", "2DImages/Menu/introbg", 0, 0, 320, 480);
	}

	static void PlayerName()
	{
		Cam(5);
		PlayerNameMgr m = Obj("PlayerNameMgr", Vector3.zero).AddComponent<PlayerNameMgr>();
		m.m_guiBg = Gui("bg", "2DImages/Menu/namebg", 0, 0, 320, 480);
		m.m_guiLogo = Gui("logo", "2DImages/Menu/minilogo", 0, 0, 160, 60);
		m.m_guiButton = Gui("btn_ok", "2DImages/Menu/btn_ok0", 0, 0, 120, 44);
		m.m_imgButton = Texs("2DImages/Menu/btn_ok", 2);
		// An empty GUIStyle for the manager to use.
		m.m_guiStyle = new GUIStyle();
	}

	static void MainMenu()
	{
		Cam(5);
		MainMenuManager m = Obj("MainMenuManager", Vector3.zero).AddComponent<MainMenuManager>();
		m.m_guiMainBg = Gui("bg", "2DImages/Menu/mainbg", 0, 0, 320, 480);
		m.m_guiLogo = Gui("logo", "2DImages/Menu/minilogo", 0, 0, 160, 60);
		// The two arrays line up by index; for example, icon_score uses the iconrank material.
		string[] icons = { "icon_up", "icon_divide", "icon_push", "icon_block", "icon_cross", "icon_option", "icon_help", "icon_score", "icon_exit" };
		string[] mats = { "iconup", "icondivide", "iconpush", "iconblock", "iconcross", "iconoption", "iconhelp", "iconrank", "iconexit" };
		GameObject[] objs = new GameObject[9];
		for (int i = 0; i < 9; i++)
			objs[i] = Box(icons[i], "Materials/icons/" + mats[i], new Vector3(-2.1f + 2.1f * (i % 3), 1.5f - 2.2f * (i / 3), 0), new Vector3(1.8f, 1.8f, 0.2f));
		// Only the five game icons go into fields; the other four are kept in no field.
		m.m_objGameUp = objs[0]; m.m_objGameDivide = objs[1]; m.m_objGamePush = objs[2];
		m.m_objGameBlock = objs[3]; m.m_objGameCross = objs[4];
		m.m_audioBG = Snd("Sounds/MAINBG");
		m.m_audioEffect = Snds("Sounds/MENUEFF", 2);
	}

	static void Option()
	{
		Cam(5);
		OptionManager m = Obj("OptionManager", Vector3.zero).AddComponent<OptionManager>();
		m.m_guiMainBg = Gui("bg", "2DImages/Menu/optionbg", 0, 0, 320, 480);
		// The sound and vib boxes get a MeshRenderer with no material. The manager has four
		// materials for each in m_matSound and m_matVib.
		m.m_btnSound = Box("sound", null, new Vector3(0, 1.5f, 0), new Vector3(4, 1.2f, 0.2f));
		m.m_btnVib = Box("vib", null, new Vector3(0, -0.5f, 0), new Vector3(4, 1.2f, 0.2f));
		m.m_btnSave = Box("btn", "Materials/option/btn", new Vector3(0, -3, 0), new Vector3(3, 1, 0.2f));
		m.m_btnSound.AddComponent<MeshRenderer>();
		m.m_btnVib.AddComponent<MeshRenderer>();
		m.m_matBtnOver = Mat("Materials/option/btn_over");
		m.m_matSound = Mats("Materials/option/sound", 4);
		m.m_matVib = Mats("Materials/option/vib", 4);
		m.m_audioEff = Snd("Sounds/MENU");
	}

	static void Help()
	{
		Cam(5);
		HelpManager m = Obj("HelpManager", Vector3.zero).AddComponent<HelpManager>();
		// The help pages are seven GUIs with no texture and a zero-size inset, grouped under
		// "help" at (0.5, 0.7, 1). The scroll starts hidden at z 2.
		m.m_guiBg = new GUITexture[] { Gui("bg0", "2DImages/help/bg0", 0, 0, 320, 240), Gui("bg1", "2DImages/help/bg1", 0, 0, 320, 240) };
		m.m_guiWhite = Gui("white", "2DImages/common/white", 0, 0, 320, 480);
		m.m_guiLogo = Gui("logo", "2DImages/Menu/minilogo", 0, 0, 160, 60);
		m.m_objHelp = Obj("help", Vector3.zero);
		m.m_guiHelp = new GUITexture[7];
		for (int i = 0; i < 7; i++)
		{
			m.m_guiHelp[i] = Gui("page" + i, null, 0, 0, 0, 0, m.m_objHelp.transform);
			m.m_guiHelp[i].transform.position = new Vector3(0.5f, 0.7f, 1);
		}
		m.m_guiScroll = Gui("scroll", "2DImages/help/scroll", 0, 0, 8, 40, null, false);
		m.m_guiScroll.transform.position = new Vector3(0.5f, 0.7f, 2);
		// Two boxes kept in no field, one for the text area and one for the back button.
		Box("texttouch", null, new Vector3(0, 0.3f, 0), new Vector3(6.4f, 7.4f, 0.2f));
		Box("backbtn", "Materials/help/back", new Vector3(0, -4.4f, 0), new Vector3(2.4f, 0.9f, 0.2f));
		m.m_audioEff = Snd("Sounds/MENU");
	}

	static void Score()
	{
		Cam(5);
		ScoreManager m = Obj("ScoreManager", Vector3.zero).AddComponent<ScoreManager>();
		m.m_guiWhite = Gui("white", "2DImages/common/white", 0, 0, 320, 480);
		m.m_guiMainBg = Gui("bg", "2DImages/rank/rankbg", 0, 0, 320, 480);
		m.m_guiRankDlg = Gui("rankdlg", "2DImages/rank/rankdlg", 0, 0, 244, 360);
		m.m_guiBackBtn = Gui("backbtn", "2DImages/rank/back", 0, 0, 120, 44);
		m.m_guiIcon = Gui("icon", "2DImages/icons/iconup", 0, 0, 64, 64);
		m.m_guiArrows = new GUITexture[] { Gui("arrow_l", "2DImages/rank/arrow", 0, 0, 30, 40), Gui("arrow_r", "2DImages/rank/arrow", 0, 0, -30, 40) };
		m.m_guiMyRank = new GUITexture[] { Gui("myrank1", "2DImages/number/ranknum0", 0, 0, 16, 24), Gui("myrank10", "2DImages/number/ranknum0", 0, 0, 16, 24) };
		m.m_font1 = new Font { name = "font_big" };
		Font font = new Font { name = "font" };
		// The rank and name arrays are filled by index and never created here, so ScoreManager
		// must provide them with at least nine entries. The nine name texts share one Font object.
		for (int i = 0; i < 9; i++)
		{
			m.m_guiRank[i] = Gui("rank" + i, "2DImages/number/ranknum" + (i + 1), 0, 0, 16, 20);
			m.m_txtName[i] = Obj("name" + i, Vector3.zero).AddComponent<GUIText>();
			m.m_txtName[i].font = font;
		}
		// Icon order: up, block, divide, cross, push.
		m.m_imgIcon = new Texture2D[] { Tex("2DImages/icons/iconup"), Tex("2DImages/icons/iconblock"), Tex("2DImages/icons/icondivide"), Tex("2DImages/icons/iconcross"), Tex("2DImages/icons/iconpush") };
		// Both prefabs come from RegisterPrefabs and are loaded by the same paths.
		m.m_prefabLoading = (GameObject)Resources.Load("Prefabs/common/ani_loading...");
		m.m_prefabNumber = (GameObject)Resources.Load("Prefabs/common/num_grp");
		m.m_audioEff = Snd("Sounds/MENU");
	}

	static void GameBlock()
	{
		Cam(5);
		((CPManager)UnityEngine.Object.FindObjectOfType(typeof(CPManager))).SetScreenOrientation(ScreenOrientation.LandscapeLeft);
		G4PlaceObjects p = Obj("G4PlaceObjects", Vector3.zero).AddComponent<G4PlaceObjects>();
		p.m_guiBg = Gui("bg", "2DImages/map4/bg", 0, 0, 480, 320);
		p.m_guiWindStick = Gui("windstick", "2DImages/map4/windstick", 20, 200, 10, 100);
		p.m_guiWindMarkTmp = Gui("windmark", "2DImages/map4/windmark", 0, 0, 30, 20);
		// blockscore0 starts at x 400 and is 80 wide, so it ends at 480, the width of the 480 by
		// 320 landscape background.
		p.m_guiBlockScore = new GUITexture[] { Gui("blockscore0", "2DImages/map4/blockscore0", 400, 0, 80, 40), Gui("blockscore1", "2DImages/map4/blockscore1", 0, 0, 80, 40) };
	}
}
