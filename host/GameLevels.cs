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
	static void GamePush() { Debug.LogError("no level game_push"); }
	static void GameCross() { Debug.LogError("no level game_cross"); }
}
