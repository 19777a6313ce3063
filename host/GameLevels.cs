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

	static void GameDivide() { Debug.LogError("no level game_divide"); }
	static void GamePush() { Debug.LogError("no level game_push"); }
	static void GameCross() { Debug.LogError("no level game_cross"); }
}
