// Stand-in for the Unity player's scenes and prefabs: the levels of the games and their prefabs.
using UnityEngine;

public static partial class Levels
{
	static void RegisterGamePrefabs()
	{
		GameObject go = Ball("circle", "Materials/Items/circle_color0", Vector3.zero, 0.45f, null, true);
		go.tag = "EnemyBody";
		go.AddComponent<G1CircleCtrl>();
		Prefab("Prefabs/Game1/circle", go);

		go = Obj("ball", Vector3.zero);
		go.tag = "Player";
		go.AddComponent<MeshFilter>();
		go.AddComponent<MeshRenderer>();
		go.AddComponent<SpriteSimple>()._size = new Vector2(0.6f, 0.6f);
		SphereCollider sphere = go.AddComponent<SphereCollider>();
		sphere.radius = 0.3f;
		sphere.center = new Vector3(0.3f, 0.3f, 0);
		Body(go, true, RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation);
		go.AddComponent<G2BallCtrl>();
		Prefab("Prefabs/Game2/ball", go);

		go = Box("ground", "Materials/Items/divide_ground1", Vector3.zero, new Vector3(10 / 9f, 0.4f, 1));
		Body(go, false).isKinematic = true;
		go.AddComponent<G2EnemyCtrl>();
		Prefab("Prefabs/Game2/ground", go);

		Block("trapezoid", 1, new Vector3(1.4f, 0.5f, 1), true);
		Block("square", 2, new Vector3(0.9f, 0.9f, 0.9f), false);
		Block("recth", 3, new Vector3(1.8f, 0.4f, 1), true);
		for (int n = 1; n <= 3; n++)
		{
			go = Obj("wind" + n, Vector3.zero);
			go.AddComponent<GUITexture>();
			G3WindCtrl wind = go.AddComponent<G3WindCtrl>();
			wind.m_nWind = n;
			wind.m_imgFlag = Texs("2DImages/map3/wind" + n + "_", 4);
			Prefab("Prefabs/Game3/wind" + n, go);
		}
	}

	// A block of PUSH: its origin at its bottom left, or at its centre when it is turned (the square).
	static void Block(string name, int type, Vector3 size, bool corner)
	{
		GameObject go = Box(name, type == 1 ? null : "Materials/Items/" + name + "_gray0", Vector3.zero, size);
		go.tag = "EnemyBody";
		if (corner) go.GetComponent<BoxCollider>().center = size * 0.5f;
		Body(go, false);
		G3EnemyCtrl e = go.AddComponent<G3EnemyCtrl>();
		e.m_type = type;
		if (type == 1)
		{
			e.m_objChild = Obj("mesh", Vector3.zero, go.transform);
			e.m_objChild.AddComponent<MeshRenderer>();
		}
		Prefab("Prefabs/Game3/" + name, go);
	}

	static GameObject[] Effects(params string[] names)
	{
		GameObject[] e = new GameObject[names.Length];
		for (int i = 0; i < names.Length; i++) e[i] = (GameObject)Resources.Load("Prefabs/common/" + names[i]);
		return e;
	}

	// ---- UP ----
	static void GameUp()
	{
		Cam(5);
		GameObject mgr = Obj("G1Manager", Vector3.zero);
		G1Manager m = mgr.AddComponent<G1Manager>();
		m.m_prefabEffects = Effects("eff_touch", "eff_crash");
		m.m_prefabCircle = (GameObject)Resources.Load("Prefabs/Game1/circle");

		m.m_objBall = Ball("ball", "Materials/Items/ball", new Vector3(0, -5 + 5 / 2.8f, -0.1f), 0.2f);
		m.m_objBall.tag = "Player";
		Body(m.m_objBall, false, RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation);
		m.m_objBall.AddComponent<G1BallCtrl>();

		m.m_guiBgs = new GUITexture[] { Gui("bg0", "2DImages/map1/bg0", 0, 0, 320, 480), Gui("bg1", "2DImages/map1/bg1", 0, 480, 320, 480), Gui("bg2", "2DImages/map1/bg2", 0, 960, 320, 480) };
		m.m_imgBgs = Texs("2DImages/map1/bg", 3);
		m.m_guiWall = new GUITexture[] {
			Gui("wall_l0", "2DImages/map1/wall_l", 0, 0, 16, 480), Gui("wall_l1", "2DImages/map1/wall_l", 0, 480, 16, 480),
			Gui("wall_r0", "2DImages/map1/wall_r", 304, 0, 16, 480), Gui("wall_r1", "2DImages/map1/wall_r", 304, 480, 16, 480) };
		m.m_wallset = Obj("wallset", Vector3.zero);
		m.m_wallset.AddComponent<G2LimitWallSet>().m_guiBg = m.m_guiBgs;

		GUITexture upAni = Gui("upscore", "2DImages/map1/upscore0", 0, 0, 80, 60);
		UpScoreAni up = upAni.gameObject.AddComponent<UpScoreAni>();
		up.m_images = Texs("2DImages/map1/upscore", 3);
		m.m_objUpAni = upAni.gameObject;
		m.m_audioEff = Snds("Sounds/Game1/EFF", 3);

		PauseButton(new Vector3(2.8f, 4.5f, -1));
		ReadyStart(mgr, false);
	}

	// ---- DIVIDE ----
	static void GameDivide()
	{
		Cam(5);
		GameObject mgr = Obj("G2Manager", Vector3.zero);
		G2Manager m = mgr.AddComponent<G2Manager>();
		m.m_prefabEffects = Effects("eff_touch", "eff_crash");
		m.m_prefabBall = (GameObject)Resources.Load("Prefabs/Game2/ball");
		m.m_prefabEnemy = (GameObject)Resources.Load("Prefabs/Game2/ground");
		m.m_objEnemyGrp = Obj("enemy_grp", Vector3.zero).transform;
		m.m_gen_left = Obj("gen_left", new Vector3(-1.6f, 4.2f, 0)).transform;
		m.m_gen_right = Obj("gen_right", new Vector3(1.0f, 4.2f, 0)).transform;
		m.m_wall_left = Box("wall_left", null, new Vector3(-8, -4.5f, 0), new Vector3(0.5f, 1, 1)).transform;
		m.m_wall_right = Box("wall_right", null, new Vector3(8, -4.5f, 0), new Vector3(0.5f, 1, 1)).transform;
		Box("limit_bottom", null, new Vector3(0, -5.6f, 0), new Vector3(20, 0.4f, 1)).AddComponent<LimitBottom>();

		// two columns of bars that slow the balls, beside the balls' way down
		for (int i = 0; i < 2; i++)
		{
			GameObject col = Obj("bars" + i, new Vector3(0, 0.5f, 0));
			G2BarAlign align = col.AddComponent<G2BarAlign>();
			align._index = i == 0 ? 1 : 5;
			align._objBar = new GameObject[3];
			for (int j = 0; j < 3; j++)
			{
				align._objBar[j] = Box("bar" + i + j, "Materials/map2/bar", new Vector3(0, 0.5f, 0), new Vector3(0.5f, 0.15f, 0.4f), col.transform);
				align._objBar[j].AddComponent<BarSlowdown>()._val = 1.5f;
			}
		}

		GUITexture upAni = Gui("upscore", "2DImages/map2/upscore", 0, 0, 80, 40);
		upAni.gameObject.AddComponent<G2UpScoreAni>().m_guiArrow = Guis("arrow", "2DImages/map2/arrow", 3, 16, 20);
		m.m_objUpAni = upAni.gameObject;
		m.m_audioEff = Snds("Sounds/Game2/EFF", 2);
		Gui("bg", "2DImages/map2/bg", 0, 0, 320, 480);

		PauseButton(new Vector3(2.8f, 3.6f, -1));
		ReadyStart(mgr, false);
	}
	// ---- PUSH ----
	static void GamePush()
	{
		Cam(5);
		GameObject mgr = Obj("G3Manager", Vector3.zero);
		G3Manager m = mgr.AddComponent<G3Manager>();
		m.m_prefabEnemies = new GameObject[] { (GameObject)Resources.Load("Prefabs/Game3/trapezoid"), (GameObject)Resources.Load("Prefabs/Game3/square"), (GameObject)Resources.Load("Prefabs/Game3/recth") };
		m.m_prefabEffects = Effects("eff_touch", "eff_cloud", "eff_crash");
		m.m_limtop = Obj("limtop", new Vector3(0, -1.5f, 0)).transform;
		m.m_objBottom = Box("bottom", "Materials/map3/bottom", new Vector3(0, -4.8f, 0), new Vector3(2, 0.4f, 1));
		m.m_objBottom.AddComponent<BottomCtrl>();
		m.m_trsLineBar = Box("linebar", "Materials/map3/linebar", Vector3.zero, new Vector3(6.6f, 0.05f, 0.05f)).transform;
		m.m_trsLineBar.GetComponent<Collider>().enabled = false;
		m.m_trsLineBall = Box("lineball", "Materials/map3/lineball", Vector3.zero, new Vector3(0.15f, 0.15f, 0.05f)).transform;
		m.m_trsLineBall.GetComponent<Collider>().enabled = false;
		m.m_imgPushScore = Texs("2DImages/map3/pushscore", 3);
		m.m_audioEff = Snds("Sounds/Game3/EFF", 3);

		// the first object: the base that the stack starts from
		GameObject first = Obj("GameObject", new Vector3(0, -4.1f, 0));
		first.tag = "EnemyBody";
		Body(first, false, RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation).mass = 100;
		FirstObjectCtrl f = first.AddComponent<FirstObjectCtrl>();
		f.m_material = Mats("Materials/map3/first", 3);
		f.m_objPlane = Obj("plane", new Vector3(0, -4.1f, -0.5f), first.transform);
		f.m_objPlane.AddComponent<MeshRenderer>();
		GameObject cubeB = Obj("Cube_b", new Vector3(0, -4.1f, 0), first.transform);
		Body(cubeB, false).isKinematic = true;
		f.m_objCube = new GameObject[] { cubeB, Box("Cube", "Materials/map3/first_cube", new Vector3(0, -4.1f, 0), new Vector3(1.6f, 0.8f, 1), first.transform) };
		m.m_objEnemy = first;

		Box("wall-l", null, new Vector3(-3.1f, 0, 0), new Vector3(0.4f, 20, 2), null, true);
		Box("wall-r", null, new Vector3(3.1f, 0, 0), new Vector3(0.4f, 20, 2), null, true);
		Box("wall-b", null, new Vector3(0, -6.5f, 0), new Vector3(3, 1, 2), null, true);
		for (int i = -1; i <= 1; i += 2)
		{
			Box(i < 0 ? "wall_left" : "wall_right", null, new Vector3(2.25f * i, -3.9f, 0), new Vector3(2.3f, 1.4f, 2), null, true).tag = "Wall";
			Box(i < 0 ? "end_left" : "end_right", "Materials/map3/ground", new Vector3(2.25f * i, -4.8f, 0), new Vector3(2.3f, 0.4f, 1)).AddComponent<G3EndCtrl>().m_objMgr = mgr;
		}

		G3BackGUIPlace place = Obj("G3BackGUIPlace", Vector3.zero).AddComponent<G3BackGUIPlace>();
		place.m_guiBackground = Gui("bg", "2DImages/map3/bg", 0, 0, 320, 480);
		place.m_guiBottomBg1 = Gui("bottombg", "2DImages/map3/bottombg", 0, 0, 320, 60);
		place.m_guiWindStick = Gui("windstick", "2DImages/map3/windstick", 0, 380, 10, 60);
		place.m_guiWindMarkTmp = m.m_guiWindMarkTmp = Gui("windmark", "2DImages/map3/windmark", 0, 0, 30, 20);
		place.m_guiWall = new GUITexture[] { Gui("wall_l", "2DImages/map3/wall_l", 0, 0, 20, 480), Gui("wall_r", "2DImages/map3/wall_r", 0, 0, 20, 480) };
		place.m_guiPushScore = m.m_guiPushScore = Gui("pushscore", "2DImages/map3/pushscore0", 0, 0, 120, 60);
		m.m_guiPause = Gui("pause", "2DImages/common/pause", 0, 0, 32, 32);
		m.m_guiPause.transform.position = new Vector3(0.88f, 0.93f, 1);

		ReadyStart(mgr, false);
	}
	static void GameCross() { Debug.LogError("no level game_cross"); }
}
