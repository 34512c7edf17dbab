using System;
using System.Globalization;
using UnityEngine;
using Mixamo;
using static Scenes;

/// <summary>
/// FIGHT4, FIGHT5 and FIGHT_ENDLESS: the player at the middle of a walled yard and the enemies
/// round them (README "Fight levels" gives the layout). The endless yard has a room behind its
/// north wall whose enemies walk out through the door to their spawn points.
/// </summary>
public static partial class Scenes
{
	static void Fight(string name)
	{
		FightScene.Build(name);
	}
}

/// <summary>The fight scenes' builder and its helpers for repeated objects.</summary>
static class FightScene
{
	const int EnemyLayer = 8, WallLayer = 9;
	const float Floor = -.12f; // the height EnemyController pins its enemies to
	const float Yard = 50, RoomDepth = 20, DoorHalf = 8;

	// Per scene: enemyStrength | enemies "x,z" (a room enemy adds ",spawn point index") | spawn points "x,z".
	static readonly string[][] Data = {
		new[] { "FIGHT4", "3", "0,9 0,13 14,14 -15,15 0,-30", "" },
		new[] { "FIGHT5", "5", "0,9 0,13 14,14 -15,15 20,-10 -20,-10 0,-30", "" },
		new[] { "FIGHT_ENDLESS", "3", "0,9 0,13 14,14 -15,15 -4,60,0 0,64,1 4,60,2", "-20,35 0,30 20,35" },
	};

	// Every clip EnemyController plays, with its length in seconds.
	const string EnemyClips = "idle 1 move 1 leftpunch 1 rightpunch 1 double_punch 1.4 punchandkick 1.4 round_kick 1.2 " +
		"hurt .8 kickhurt .8 frontkickhurt 1 combo_hurt 2 Flying_jump_Kick_hurt 2 punchKick_Hurt 1.2 death 2 " +
		"combo_kick_fall 2 back_getup 1.5 front_getup 1.5 block .6 combo_grab_hurt 3 combo_punch_hurt 4 " +
		"rightWalk 1 leftWalk 1";

	public static void Build(string name)
	{
		string[] data = Array.Find(Data, d => d[0] == name);
		bool endless = name == "FIGHT_ENDLESS";

		GameObject player = new GameObject("Player");
		player.tag = "Player";
		CharacterController body = player.AddComponent<CharacterController>();
		body.radius = 1.5f;
		body.height = 6;
		Animation anim = player.AddComponent<Animation>();
		foreach (PLAYER_STATES state in Enum.GetValues(typeof(PLAYER_STATES)))
			Clip(anim, state.ToString(), 1);
		PlayerController pc = player.AddComponent<PlayerController>();
		pc.isplayingEndlessMode = endless;
		pc.faceHitPos = Obj("faceHitPos", player.transform, 0, 5, .5f);

		GameObject managers = new GameObject("Managers");
		EffectManager fx = managers.AddComponent<EffectManager>();
		fx.enemyPunchEffect = Engine.Prefab(new GameObject("PunchEffect"));
		fx.enemyDustEffect = Engine.Prefab(new GameObject("DustEffect"));
		EnemyManager em = managers.AddComponent<EnemyManager>();
		em.enemyStrength = int.Parse(data[1]);
		em.bloodSplashEffect = Engine.Prefab(new GameObject("BloodSplash"));
		em.enemyNumberFlow = Obj("EnemyNumberFlow", null, 0, 8, 0);
		em.enemyNumberFlow.gameObject.SetActive(false);

		string[] points = data[3].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		em.spawnPoints = new Transform[points.Length];
		for (int i = 0; i < points.Length; i++)
		{
			float[] p = Nums(points[i]);
			em.spawnPoints[i] = Obj("SpawnPoint" + i, null, p[0], Floor, p[1]);
		}

		string[] enemies = data[2].Split(' ');
		em.enemies = new EnemyController[enemies.Length];
		for (int i = 0; i < enemies.Length; i++)
		{
			float[] e = Nums(enemies[i]);
			em.enemies[i] = Enemy("Enemy" + (i + 1), e[0], e[1], e.Length > 2 ? (int)e[2] : -1);
		}

		// The yard's walls, the north one split by the room's doorway in the endless scene.
		Wall(-Yard, 0, 1, 2 * Yard);
		Wall(Yard, 0, 1, 2 * Yard);
		Wall(0, -Yard, 2 * Yard, 1);
		if (!endless)
		{
			Wall(0, Yard, 2 * Yard, 1);
			return;
		}
		float side = (Yard - DoorHalf) / 2;
		Wall(-DoorHalf - side, Yard, 2 * side, 1);
		Wall(DoorHalf + side, Yard, 2 * side, 1);
		Wall(-15, Yard + RoomDepth / 2, 1, RoomDepth);
		Wall(15, Yard + RoomDepth / 2, 1, RoomDepth);
		Wall(0, Yard + RoomDepth, 30, 1);
		Transform door = Obj("RoomDoor", null, 0, 4, Yard);
		door.gameObject.tag = "roomDoor";
		BoxCollider doorway = door.gameObject.AddComponent<BoxCollider>();
		doorway.isTrigger = true;
		doorway.size = new Vector3(2 * DoorHalf, 10, 2);
	}

	/// <summary>
	/// An enemy standing at x,z facing the player. A room enemy (spawnIndex set) starts inside
	/// the room and is sent walking south, out through the door.
	/// </summary>
	static EnemyController Enemy(string name, float x, float z, int spawnIndex)
	{
		GameObject go = new GameObject(name);
		go.layer = EnemyLayer;
		Transform t = go.transform;
		t.position = new Vector3(x, Floor, z);
		t.LookAt(new Vector3(0, Floor, 0));
		CharacterController cc = go.AddComponent<CharacterController>();
		cc.radius = 1.5f;
		cc.height = 6;
		NavMeshAgent nav = go.AddComponent<NavMeshAgent>();
		nav.stoppingDistance = 1;
		nav.radius = 1.5f;
		nav.height = 6;
		nav.speed = 5;
		SphereCollider hitBox = go.AddComponent<SphereCollider>();
		hitBox.isTrigger = true;
		hitBox.radius = 2;

		Transform model = Obj("Model", t, 0, 0, 0);
		Animation anim = model.gameObject.AddComponent<Animation>();
		string[] clips = EnemyClips.Split(' ');
		for (int i = 0; i < clips.Length; i += 2)
			Clip(anim, clips[i], Nums(clips[i + 1])[0]);
		go.AddComponent<AnimationStateMachine>().Target = model;

		EnemyController e = go.AddComponent<EnemyController>();
		e.animation_Child = anim;
		e.myRenderer = model.gameObject.AddComponent<SkinnedMeshRenderer>();
		e.Root = Obj("Root", model, 0, 3, 0);
		e.GlobalRoot = Obj("GlobalRoot", t, 0, 3, 0);
		e.punchHitPos = Obj("punchHitPos", t, 0, 1, 1.6f); // just past the body, inside its hit sphere
		e.leftPunchPos = Obj("leftPunchPos", t, -.5f, 5, 1.5f);
		e.rightPunchPos = Obj("rightPunchPos", t, .5f, 5, 1.5f);
		e.leftKickPos = Obj("leftKickPos", t, -.5f, 2, 1.5f);
		e.rightKickPos = Obj("rightKickPos", t, .5f, 2, 1.5f);
		Transform bar = Obj("LifeBar", t, 0, 7, 0);
		e.lifeBar = bar.gameObject.AddComponent<LifeBar_Fight>();
		e.lifeBar.fill = Obj("Fill", bar, 0, 0, 0);
		bar.gameObject.SetActive(false);
		e.WallLayerMask = 1 << WallLayer;
		e.layerMask = (1 << EnemyLayer) | (1 << WallLayer);
		e.minDistToWalk = 10;
		e.minDistToRun = 15;
		e.spawnIndex = spawnIndex;
		e.isOutSideRoom = spawnIndex == -1;
		if (spawnIndex != -1)
			nav.SetDestination(new Vector3(x, Floor, Yard - 10));
		return e;
	}

	static void Wall(float x, float z, float width, float depth)
	{
		Transform t = Obj("Wall", null, x, 4, z);
		t.gameObject.layer = WallLayer;
		t.gameObject.AddComponent<BoxCollider>().size = new Vector3(width, 10, depth);
	}

	static float[] Nums(string text)
	{
		return Array.ConvertAll(text.Split(','), s => float.Parse(s, CultureInfo.InvariantCulture));
	}
}
