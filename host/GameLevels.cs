// Stand-in for the Unity player's scenes and prefabs: the levels of the games and their prefabs.
using UnityEngine;

public static partial class Levels
{
	/// <summary>
	/// Builds each game's prefab objects and registers them with Prefab under the paths that the
	/// game levels later pass to Resources.Load. It runs from RegisterPrefabs, after the common
	/// effects, so every path a level loads has to match one registered here.
	/// </summary>
	static void RegisterGamePrefabs()
	{
		// A trigger sphere of radius 0.45 with a material and no Rigidbody; GameUp loads it as the
		// manager's circle prefab.
		GameObject go = Ball("circle", "Materials/Items/circle_color0", Vector3.zero, 0.45f, null, true);
		go.tag = "EnemyBody";
		go.AddComponent<G1CircleCtrl>();
		Prefab("Prefabs/Game1/circle", go);

		// Built by hand rather than with Ball because its collider is offset: centre (0.3, 0.3)
		// with radius 0.3 covers 0 to 0.6 on x and y, the same extent as the 0.6 by 0.6 size given
		// to SpriteSimple.
		go = Obj("ball", Vector3.zero);
		go.tag = "Player";
		go.AddComponent<MeshFilter>();
		go.AddComponent<MeshRenderer>();
		go.AddComponent<SpriteSimple>()._size = new Vector2(0.6f, 0.6f);
		SphereCollider sphere = go.AddComponent<SphereCollider>();
		sphere.radius = 0.3f;
		sphere.center = new Vector3(0.3f, 0.3f, 0);
		// Gravity is on. Freezing Z position and all rotation keeps the ball in the screen plane
		// and stops it from spinning.
		Body(go, true, RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation);
		go.AddComponent<G2BallCtrl>();
		Prefab("Prefabs/Game2/ball", go);

		// A solid box with a material. Its width is 10/9, about 1.111.
		go = Box("ground", "Materials/Items/divide_ground1", Vector3.zero, new Vector3(10 / 9f, 0.4f, 1));
		// Being kinematic, this body is not moved by forces or collisions, only by changes to its
		// transform. GameDivide loads this prefab as its enemy.
		Body(go, false).isKinematic = true;
		go.AddComponent<G2EnemyCtrl>();
		Prefab("Prefabs/Game2/ground", go);

		// The type numbers are 2, 1 and 3. GamePush loads these prefabs in the order square,
		// trapezoid, recth, at array indices 0, 1 and 2.
		Block("square", 2, new Vector3(0.45f, 0.45f, 0.45f));
		Block("trapezoid", 1, new Vector3(0.7f, 0.25f, 0.25f));
		Block("recth", 3, new Vector3(0.9f, 0.2f, 0.5f));
		// Registers Prefabs/Game5/enemy1 to enemy3, the three paths that GameCross gives its enemy
		// generator.
		for (int n = 1; n <= 3; n++) Enemy(n);
		for (int n = 1; n <= 3; n++)
		{
			// Each wind gets four animation frames, wind{n}_0 to wind{n}_3, because Texs appends
			// the index to the path.
			go = Obj("wind" + n, Vector3.zero);
			go.AddComponent<GUITexture>();
			G3WindCtrl wind = go.AddComponent<G3WindCtrl>();
			wind.m_imgFlag = Texs("2DImages/map3/wind" + n + "_", 4);
			Prefab("Prefabs/Game3/wind" + n, go);
		}
	}

	// An enemy of CROSS: 1 goes left and right, 2 turns, 3 goes up and down.
	static void Enemy(int type)
	{
		// Passing a null material means the root has no renderer; the drawable MeshRenderer sits
		// on the child "mesh", which is placed at the same origin. The collider is a solid 1 by 1
		// by 1 cube, and there is no Rigidbody.
		GameObject go = Box("enemy" + type, null, Vector3.zero, new Vector3(1, 1, 1));
		go.tag = "EnemyBody";
		G5EnemyCtrl e = go.AddComponent<G5EnemyCtrl>();
		e.m_type = type;
		e.m_objChild = Obj("mesh", Vector3.zero, go.transform);
		e.m_objChild.AddComponent<MeshRenderer>();
		Prefab("Prefabs/Game5/enemy" + type, go);
	}

	// A block of PUSH: its origin at its bottom left (and its middle in depth); the trapezoid's (type 1)
	// at the middle of its bottom once it rests turned to (270, 0, 0), where its collider's z is its height.
	static void Block(string name, int type, Vector3 size)
	{
		// Only the trapezoid (type 1) gets no material on its root, because its renderer lives on
		// a child. The others load "Materials/Items/{name}_gray0".
		GameObject go = Box(name, type == 1 ? null : "Materials/Items/" + name + "_gray0", Vector3.zero, size);
		go.tag = "EnemyBody";
		// For types other than 1, moving the centre by half the size puts the box's corner at the
		// origin. For the square (0.45), the centre is at (0.225, 0.225), so the box spans 0 to
		// 0.45 on x and y. For the trapezoid, the centre z is 0.125, so the box spans 0 to 0.25
		// along z.
		go.GetComponent<BoxCollider>().center = type == 1 ? new Vector3(0, 0, size.z / 2) : new Vector3(size.x / 2, size.y / 2, 0);
		// No gravity and no constraints, so the block can move and turn on any axis.
		Body(go, false);
		G3EnemyCtrl e = go.AddComponent<G3EnemyCtrl>();
		e.m_type = type;
		// Only the trapezoid gets a child mesh for m_objChild. The other blocks leave that field
		// unset.
		if (type == 1)
		{
			e.m_objChild = Obj("mesh", Vector3.zero, go.transform);
			e.m_objChild.AddComponent<MeshRenderer>();
		}
		Prefab("Prefabs/Game3/" + name, go);
	}

	/// <summary>
	/// Loads each named prefab from Prefabs/common/, keeping the order of the arguments; the
	/// manager that receives the array decides what each index means. If a name was never
	/// registered, Placeholder cannot supply one, because it returns null for Prefabs/ paths.
	/// </summary>
	static GameObject[] Effects(params string[] names)
	{
		GameObject[] e = new GameObject[names.Length];
		for (int i = 0; i < names.Length; i++) e[i] = (GameObject)Resources.Load("Prefabs/common/" + names[i]);
		return e;
	}

	// ---- UP ----
	static void GameUp()
	{
		// Sets the camera's orthographic size to 5, which is half the view height, so the view
		// spans y from -5 to 5.
		Cam(5);
		GameObject mgr = Obj("G1Manager", Vector3.zero);
		G1Manager m = mgr.AddComponent<G1Manager>();
		m.m_prefabEffects = Effects("eff_touch", "eff_crash");
		// This load works only because RegisterPrefabs has already run; the Player constructor
		// calls it before loading any level.
		m.m_prefabCircle = (GameObject)Resources.Load("Prefabs/Game1/circle");

		// y = -5 + 5/2.8, about -3.214. A z of -0.1 puts the ball slightly nearer the camera,
		// which sits at z -10.
		m.m_objBall = Ball("ball", "Materials/Items/ball", new Vector3(0, -5 + 5 / 2.8f, -0.1f), 0.2f);
		m.m_objBall.tag = "Player";
		// No gravity here, unlike the Game2 ball. Z position and rotation are frozen.
		Body(m.m_objBall, false, RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation);
		m.m_objBall.AddComponent<G1BallCtrl>();

		// Three 320 by 480 backgrounds stacked at y insets 0, 480 and 960. m_imgBgs loads the same
		// bg0 to bg2 textures as a separate array.
		m.m_guiBgs = new GUITexture[] { Gui("bg0", "2DImages/map1/bg0", 0, 0, 320, 480), Gui("bg1", "2DImages/map1/bg1", 0, 480, 320, 480), Gui("bg2", "2DImages/map1/bg2", 0, 960, 320, 480) };
		m.m_imgBgs = Texs("2DImages/map1/bg", 3);
		// The walls are 16 pixels wide: the left ones at x 0 and the right ones at x 304, which is
		// 320 - 16. Each side has two pieces, at y 0 and y 480.
		m.m_guiWall = new GUITexture[] {
			Gui("wall_l0", "2DImages/map1/wall_l", 0, 0, 16, 480), Gui("wall_l1", "2DImages/map1/wall_l", 0, 480, 16, 480),
			Gui("wall_r0", "2DImages/map1/wall_r", 304, 0, 16, 480), Gui("wall_r1", "2DImages/map1/wall_r", 304, 480, 16, 480) };
		m.m_wallset = Obj("wallset", Vector3.zero);
		// G2LimitWallSet receives the same array object as m_guiBgs, not a copy.
		m.m_wallset.AddComponent<G2LimitWallSet>().m_guiBg = m.m_guiBgs;

		// The GUI starts on frame upscore0, and UpScoreAni holds the frames upscore0 to upscore2.
		GUITexture upAni = Gui("upscore", "2DImages/map1/upscore0", 0, 0, 80, 60);
		UpScoreAni up = upAni.gameObject.AddComponent<UpScoreAni>();
		up.m_images = Texs("2DImages/map1/upscore", 3);
		m.m_objUpAni = upAni.gameObject;
		m.m_audioEff = Snds("Sounds/Game1/EFF", 3);

		// A z of -1 puts the button in front of the ball and the other sprites.
		PauseButton(new Vector3(2.8f, 4.5f, -1));
		// Passing false selects the portrait layout.
		ReadyStart(mgr, false);
	}

	// ---- DIVIDE ----
	static void GameDivide()
	{
		Cam(5);
		GameObject mgr = Obj("G2Manager", Vector3.zero);
		G2Manager m = mgr.AddComponent<G2Manager>();
		m.m_prefabEffects = Effects("eff_touch", "eff_crash");
		// The Game2 ball and ground prefabs come from RegisterGamePrefabs. The ground prefab
		// serves as the enemy.
		m.m_prefabBall = (GameObject)Resources.Load("Prefabs/Game2/ball");
		m.m_prefabEnemy = (GameObject)Resources.Load("Prefabs/Game2/ground");
		m.m_objEnemyGrp = Obj("enemy_grp", Vector3.zero).transform;
		// Both generation points are at y 4.2, inside the top edge (y 5) of the size-5 camera, at
		// x -1.6 and x 1.0.
		m.m_gen_left = Obj("gen_left", new Vector3(-1.6f, 4.2f, 0)).transform;
		m.m_gen_right = Obj("gen_right", new Vector3(1.0f, 4.2f, 0)).transform;
		// Solid boxes, with no renderer, at x -8 and x 8.
		m.m_wall_left = Box("wall_left", null, new Vector3(-8, -4.5f, 0), new Vector3(0.5f, 1, 1)).transform;
		m.m_wall_right = Box("wall_right", null, new Vector3(8, -4.5f, 0), new Vector3(0.5f, 1, 1)).transform;
		// At y -5.6 this 20-wide box lies just below the view's lower edge at y -5.
		Box("limit_bottom", null, new Vector3(0, -5.6f, 0), new Vector3(20, 0.4f, 1)).AddComponent<LimitBottom>();

		// two columns of bars that slow the balls, beside the balls' way down
		for (int i = 0; i < 2; i++)
		{
			// Each column is created at (0, 0.5, 0), and its bars are given the same world
			// position, so every bar starts at its column's origin. G2BarAlign gets an _index of 1
			// for the first column and 5 for the second.
			GameObject col = Obj("bars" + i, new Vector3(0, 0.5f, 0));
			G2BarAlign align = col.AddComponent<G2BarAlign>();
			align._index = i == 0 ? 1 : 5;
			align._objBar = new GameObject[3];
			for (int j = 0; j < 3; j++)
			{
				align._objBar[j] = Box("bar" + i + j, "Materials/map2/bar", new Vector3(0, 0.5f, 0), new Vector3(0.5f, 0.15f, 0.4f), col.transform);
				// Every bar has its own BarSlowdown with the same _val of 1.5.
				align._objBar[j].AddComponent<BarSlowdown>()._val = 1.5f;
			}
		}

		GUITexture upAni = Gui("upscore", "2DImages/map2/upscore", 0, 0, 80, 40);
		// Guis names the arrows arrow0 to arrow2 and gives them the textures arrow0 to arrow2,
		// each 16 by 20 at inset origin. They have no parent.
		upAni.gameObject.AddComponent<G2UpScoreAni>().m_guiArrow = Guis("arrow", "2DImages/map2/arrow", 3, 16, 20);
		m.m_objUpAni = upAni.gameObject;
		m.m_audioEff = Snds("Sounds/Game2/EFF", 2);
		// The background is kept in no field and only drawn.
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
		// The index order is square, trapezoid, recth, which is the order the prefabs' Block calls
		// create them.
		m.m_prefabEnemies = new GameObject[] { (GameObject)Resources.Load("Prefabs/Game3/square"), (GameObject)Resources.Load("Prefabs/Game3/trapezoid"), (GameObject)Resources.Load("Prefabs/Game3/recth") };
		m.m_prefabEffects = Effects("eff_touch", "eff_cloud", "eff_crash");
		m.m_limtop = Obj("limtop", new Vector3(0, -1.5f, 0)).transform;
		m.m_objBottom = Box("bottom", "Materials/map3/bottom", new Vector3(0, -4.8f, 0), new Vector3(2, 0.4f, 1));
		m.m_objBottom.AddComponent<BottomCtrl>();
		// The guide line and its ball have their colliders switched off, so they take no
		// collisions and Player.Show does not list them as tap targets.
		m.m_trsLineBar = Box("linebar", "Materials/map3/linebar", Vector3.zero, new Vector3(6.6f, 0.05f, 0.05f)).transform;
		m.m_trsLineBar.GetComponent<Collider>().enabled = false;
		m.m_trsLineBall = Box("lineball", "Materials/map3/lineball", Vector3.zero, new Vector3(0.15f, 0.15f, 0.05f)).transform;
		m.m_trsLineBall.GetComponent<Collider>().enabled = false;
		m.m_imgPushScore = Texs("2DImages/map3/pushscore", 3);
		m.m_audioEff = Snds("Sounds/Game3/EFF", 3);

		// the first object: the base that the stack starts from
		GameObject first = Obj("GameObject", new Vector3(0, -4.1f, 0));
		first.tag = "EnemyBody";
		// With X and Z position and rotation frozen, the base can move only up and down. Its mass
		// of 100 makes it heavy compared with the blocks, which keep the default mass.
		Body(first, false, RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation).mass = 100;
		FirstObjectCtrl f = first.AddComponent<FirstObjectCtrl>();
		f.m_material = Mats("Materials/map3/first", 3);
		f.m_objPlane = Obj("plane", new Vector3(0, -4.1f, -0.5f), first.transform);
		f.m_objPlane.AddComponent<MeshRenderer>();
		// Cube_b has no collider of its own, only a kinematic body. Cube carries the 1.6 by 0.8
		// collider and the material.
		GameObject cubeB = Obj("Cube_b", new Vector3(0, -4.1f, 0), first.transform);
		Body(cubeB, false).isKinematic = true;
		f.m_objCube = new GameObject[] { cubeB, Box("Cube", "Materials/map3/first_cube", new Vector3(0, -4.1f, 0), new Vector3(1.6f, 0.8f, 1), first.transform) };
		m.m_objEnemy = first;

		// Trigger volumes. The side ones sit at x -3.1 and x 3.1 and are 20 tall; the bottom one
		// sits at y -6.5.
		Box("wall-l", null, new Vector3(-3.1f, 0, 0), new Vector3(0.4f, 20, 2), null, true);
		Box("wall-r", null, new Vector3(3.1f, 0, 0), new Vector3(0.4f, 20, 2), null, true);
		Box("wall-b", null, new Vector3(0, -6.5f, 0), new Vector3(3, 1, 2), null, true);
		for (int i = -1; i <= 1; i += 2)
		{
			// Runs with i = -1 and i = 1. The left pieces sit at x -2.25 and the right ones at x
			// 2.25. Each 2.3-wide end box spans 1.1 to 3.4 from the centre, while the bottom (2
			// wide) spans -1 to 1. Each end box points back to the manager through m_objMgr.
			Box(i < 0 ? "wall_left" : "wall_right", null, new Vector3(2.25f * i, -3.9f, 0), new Vector3(2.3f, 1.4f, 2), null, true).tag = "Wall";
			Box(i < 0 ? "end_left" : "end_right", "Materials/map3/ground", new Vector3(2.25f * i, -4.8f, 0), new Vector3(2.3f, 0.4f, 1)).AddComponent<G3EndCtrl>().m_objMgr = mgr;
		}

		G3BackGUIPlace place = Obj("G3BackGUIPlace", Vector3.zero).AddComponent<G3BackGUIPlace>();
		place.m_guiBackground = Gui("bg", "2DImages/map3/bg", 0, 0, 320, 480);
		place.m_guiBottomBg1 = Gui("bottombg", "2DImages/map3/bottombg", 0, 0, 320, 60);
		place.m_guiWindStick = Gui("windstick", "2DImages/map3/windstick", 0, 380, 10, 60);
		// The place object and the manager share this one wind mark.
		place.m_guiWindMarkTmp = m.m_guiWindMarkTmp = Gui("windmark", "2DImages/map3/windmark", 0, 0, 30, 20);
		place.m_guiWall = new GUITexture[] { Gui("wall_l", "2DImages/map3/wall_l", 0, 0, 20, 480), Gui("wall_r", "2DImages/map3/wall_r", 0, 0, 20, 480) };
		// The push-score GUI is shared in the same way, and it starts on frame pushscore0.
		place.m_guiPushScore = m.m_guiPushScore = Gui("pushscore", "2DImages/map3/pushscore0", 0, 0, 120, 60);
		m.m_guiPause = Gui("pause", "2DImages/common/pause", 0, 0, 32, 32);
		// This level's pause control is a GUITexture placed by its transform position, not the
		// world-space pause box that the other games use.
		m.m_guiPause.transform.position = new Vector3(0.88f, 0.93f, 1);

		// Portrait.
		ReadyStart(mgr, false);
	}
	// ---- CROSS, in landscape: the piece jumps from ground to ground, 10 apart ----
	static void GameCross()
	{
		// Orthographic size 8, so the view spans y from -8 to 8.
		Cam(8);
		GameObject mgr = Obj("G5Manager", Vector3.zero);
		G5Manager m = mgr.AddComponent<G5Manager>();
		m.m_prefabEffects = Effects("eff_touch");
		m.m_audioEff = Snds("Sounds/Game5/EFF", 3);

		// The box's centre is at y -5, so its bottom is at -5.5, the top of the first ground
		// (centre -6, height 1). Only Z is frozen, so the piece can turn.
		GameObject piece = Box("player", null, new Vector3(-6, -5, 0), new Vector3(1, 1, 1));
		piece.tag = "Player";
		piece.transform.eulerAngles = new Vector3(270, 0, 0);
		Body(piece, false, RigidbodyConstraints.FreezePositionZ);
		G5PlayerCtrl p = piece.AddComponent<G5PlayerCtrl>();
		p.m_manager = mgr;
		// The sprite sits at z -0.1 and the bar at z -0.2, in front of the piece. The bar has no
		// parent and its collider is off.
		p.m_sprite = Obj("sprite", new Vector3(-6, -5, -0.1f), piece.transform);
		p.m_sprite.AddComponent<MeshRenderer>();
		p.m_objBar = Box("bar", "Materials/map5/bar", new Vector3(-6, -5.6f, -0.2f), new Vector3(1.6f, 0.2f, 0.1f));
		p.m_objBar.GetComponent<Collider>().enabled = false;
		p.m_prefCrash = (GameObject)Resources.Load("Prefabs/common/eff_crash");
		p.m_prefCrash2 = (GameObject)Resources.Load("Prefabs/common/eff_cloud");
		p.m_prefDead = (GameObject)Resources.Load("Prefabs/common/eff_water");
		m.m_objPlayer = piece;

		Transform map = m.m_trsMap = Obj("map", Vector3.zero).transform;
		// Ground recycling points at x -16 and x 14.
		Transform limit = Obj("ground_limit", new Vector3(-16, -6, 0)).transform, gen = Obj("ground_gen", new Vector3(14, -6, 0)).transform;
		for (int i = 0; i < 3; i++)
		{
			// The grounds go at x -6, 4 and 14, which are 10 apart. The first one lies under the
			// piece, and the last one at the generation point's x. Only i = 0 sets m_bFirst.
			GameObject ground = Box("ground_gray" + (i + 1), null, new Vector3(-6 + 10 * i, -6, 0), new Vector3(4, 1, 1), map);
			ground.tag = "Buffer";
			G5GroundCtrl gc = ground.AddComponent<G5GroundCtrl>();
			gc.m_transLimit = limit;
			gc.m_transGen = gen;
			gc.m_objGround = Obj("mesh", ground.transform.position, ground.transform);
			gc.m_objGround.AddComponent<MeshRenderer>();
			gc.m_bFirst = i == 0;
		}
		// The generator is a child of map, while its limit (x -16) and generation point (x 14) are
		// not. Both use the same x values as the ground points.
		G5EnemyGenerate eg = Obj("enemy_gen", new Vector3(-1, 0.8f, 0), map).AddComponent<G5EnemyGenerate>();
		eg.m_manager = mgr;
		eg.m_prefabEnemy = new GameObject[] { (GameObject)Resources.Load("Prefabs/Game5/enemy1"), (GameObject)Resources.Load("Prefabs/Game5/enemy2"), (GameObject)Resources.Load("Prefabs/Game5/enemy3") };
		eg.m_transLimit = Obj("enemy_limit", new Vector3(-16, 0.8f, 0)).transform;
		eg.m_transGen = Obj("enemy_gen_point", new Vector3(14, 0.8f, 0)).transform;
		// Two 60-wide trigger strips below the grounds, at y -8 and y -9.5.
		Box("wall_under1", null, new Vector3(0, -8, 0), new Vector3(60, 0.5f, 2), null, true);
		Box("wall_under", null, new Vector3(0, -9.5f, 0), new Vector3(60, 0.5f, 2), null, true);

		G5PlaceObjects place = Obj("G5PlaceObjects", Vector3.zero).AddComponent<G5PlaceObjects>();
		// The place object and the manager share the same background and wave arrays.
		place.m_guiBg = m.m_guiBg = new GUITexture[] { Gui("bg0", "2DImages/map5/bg0", 0, 0, 480, 320), Gui("bg1", "2DImages/map5/bg1", 0, 0, 480, 320), Gui("bg2", "2DImages/map5/bg2", 0, 0, 480, 320) };
		place.m_guiWave = m.m_guiWave = new GUITexture[] { Gui("wave0", "2DImages/map5/wave", 0, 0, 480, 60), Gui("wave1", "2DImages/map5/wave", 0, 0, 480, 60) };
		place.m_guiScore = Gui("scoreframe", "2DImages/map5/scoreframe", 0, 0, 120, 40);

		// This pause box is kept in no field. At z -1 it sits in front of the scene.
		Box("pause_btn", "Materials/common/pause", new Vector3(11, 7, -1), new Vector3(1.2f, 1.2f, 0.1f));
		// Passing true selects the landscape layout.
		ReadyStart(mgr, true);
	}
}
