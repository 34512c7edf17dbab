using UnityEngine;
using static Scenes;

/// <summary>
/// BIKE1..BIKE5, BIKE_ENDLESS and BIKE_CUTSCENE: the rider, the camera with its intro, the clock and
/// PatternManager with the track pieces and the pooled traffic, obstacles and pickups it places in
/// three lanes. The scenes are alike: PatternManager takes the level (laps, clock, mode) from the
/// scene name; the rider is the motorbike when PlayerPrefs isBikeActive is 1, else the cycle.
/// </summary>
public static partial class Scenes
{
	static void Bike(string name)
	{
		BikeScene.Build();
	}
}

/// <summary>The bike scenes' builder and its helpers for repeated objects.</summary>
static class BikeScene
{
	const float LapLength = 4674.394f; // BikeController's oneLapDistance: the two pieces make a lap
	const int CarLayer = 8; // the rider's sphere-cast layer: only the traffic bodies are on it

	public static void Build()
	{
		bool isBike = PlayerPrefs.GetInt("isBikeActive") == 1;

		// The camera target follows the rider's z only: the camera rides behind it, the lanes 150 ahead.
		Transform target = Obj("CameraTarget", null, 0, 0, 0);
		Transform lanes = Obj("LanesObject", target, 0, 0, 0);
		GameObject cam = Obj("Main Camera", target, 0, 4, -10).gameObject;
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<CameraAnimation>().introClip = Clip(cam.AddComponent<Animation>(), "intro", 3, WrapMode.Once);
		Obj("Timer", null, 0, 0, 0).gameObject.AddComponent<TimerScript>();

		GameObject rider = new GameObject(isBike ? "Bike" : "Cycle");
		rider.tag = "bike";
		rider.AddComponent<AudioSource>();
		CharacterController cc = rider.AddComponent<CharacterController>();
		cc.radius = 0.5f;
		cc.height = 2;
		BikeController b = rider.AddComponent<BikeController>();
		Transform t = rider.transform;
		b.isBikeActive = isBike;
		b.bikeCharacterController = cc;
		b.brakeSpeed = 20;
		b.sphereCastLayer = 1 << CarLayer;
		b.CameraTarget = target;
		b.LanesObject = lanes;
		b.Mychild = Obj("Model", t, 0, 0, 0);
		b.animaitonChild = Obj("Rider", t, 0, 0, 0).gameObject.AddComponent<Animation>();
		Clip(b.animaitonChild, "idleLegDown", 1, WrapMode.Loop);
		Clip(b.animaitonChild, "legIdleToSittingidle", 1, WrapMode.Once);
		Clip(b.animaitonChild, "idle", 1, WrapMode.Loop);
		Clip(b.animaitonChild, "skid", 1, WrapMode.Once);
		Clip(b.animaitonChild, "jump", 2, WrapMode.Once);
		Clip(b.animaitonChild, "winAction", 2, WrapMode.Once);
		b.backlight = Obj("backlight", t, 0, 1, -1).gameObject.AddComponent<MeshRenderer>();
		b.fadeEffect = Off(Obj("fadeEffect", t, 0, 0, 0));
		b.hitPos = Obj("hitPos", t, 0, 1, 1);
		b.smokeTRail = Obj("smokeTrail", t, 0, 0, -1);
		b.smokeTRail.gameObject.SetActive(isBike);
		b.NitroTrail = Off(Obj("NitroTrail", t, 0, 0, -1));
		GameObject jump = Obj("jumpCamera", t, 3, 2, 6).gameObject;
		jump.AddComponent<Camera>();
		jump.AddComponent<SlowMotionController>().aniClip = Clip(jump.AddComponent<Animation>(), "jumpCamera", 3, WrapMode.Once);
		b.jumpCamera = Off(jump.transform);
		b.guiCountDown = Obj("CountDown", t, 0, 0, 0).gameObject.AddComponent<GUIText>();
		b.bikeHitEffect = Engine.Prefab(new GameObject("bikeHitEffect")).transform;
		GameObject points = new GameObject("gainningPoints");
		points.AddComponent<PointController>();
		b.gainningPoints = Engine.Prefab(points);
		b.currentKms = Engine.Prefab(new GameObject("currentKms"));

		PatternManager pm = new GameObject("PatternManager").AddComponent<PatternManager>();
		pm.maxCarsToVisible = 10;
		pm.Lanes = new Transform[3];
		for (int i = 0; i < 3; i++)
			pm.Lanes[i] = Obj("Lane" + i, lanes, 5 * i - 5, 0, 150);
		// Two pieces a lap; entering a piece's patternCollider puts the next piece at its head.
		pm.Patterns = new PatternScript[2];
		for (int i = 0; i < 2; i++)
		{
			Transform p = Obj("Pattern" + i, null, 0, 0, i * LapLength / 2);
			PatternScript s = pm.Patterns[i] = p.gameObject.AddComponent<PatternScript>();
			s.tail = Obj("tail", p, 0, 0, 0);
			s.head = Obj("head", p, 0, 0, LapLength / 2);
			Box(Obj("patternCollider", p, 0, 0, 10), "patternCollider", 20, 6);
		}
		pm.Patterns[1].gameObject.SetActive(false);
		// At the tail of piece 0, which the last lap's wrap puts at the race's end.
		pm.finishedLine = Off(Box(Obj("finishedLine", pm.Patterns[0].transform, 0, 0, 0), "finishedLine", 20, 6).transform);

		pm.Taxi = Car("Taxi", "overtake_Car_01", 4.5f);
		pm.Bus = Car("Bus", "overtake_Car_02", 12);
		pm.MUV_Truck = Car("MUV_Truck", "overtake_Car_03", 6);
		pm.Van = Car("Van", "overtake_Car_04", 5);
		pm.car_05 = Car("car_05", "overtake_Car_05", 4.5f);
		pm.car_06 = Car("car_06", "overtake_Car_06", 4.5f);
		pm.Container = Car("Container", "overtake_Container_02", 14);
		pm.Obstacle_Skidpatch1 = Thing("skidpatch1", "roadpatch", 3, 4);
		pm.Obstacle_Skidpatch2 = Thing("skidpatch2", "roadpatch", 3, 6);
		pm.Obstacle_Skidpatch3 = Thing("skidpatch3", "roadpatch", 3, 4);
		pm.cone_3V = Thing("cone_3V", "obstacle", 1.5f, 6);
		pm.cone_3H = Thing("cone_3H", "obstacle", 4, 1.5f);
		pm.powerShield = Thing("powerShield", "powerShield", 1.5f, 1.5f);
		pm.powerTimer = Thing("powerTimer", "powerTime", 1.5f, 1.5f);

		// The ramp: "ramp" in front launches a jump at speed, "rampNear" on it forces a slow one.
		GameObject ramp = new GameObject("Ramp");
		RampScript rs = ramp.AddComponent<RampScript>();
		rs.rampRenderer = ramp.AddComponent<MeshRenderer>();
		rs.boxCollider = Box(ramp.transform, "rampNear", 3, 4);
		Box(Obj("rampFront", ramp.transform, 0, 0, -6), "ramp", 3, 6);
		pm.Ramp = Engine.Prefab(ramp).transform;

		Transform coins = Obj("coinsSet", null, 0, 1, 0);
		for (int i = 0; i < 5; i++)
		{
			GameObject coin = Box(Obj("coin", coins, 0, 0, i * 4), "coins", 1.5f, 1.5f).gameObject;
			coin.AddComponent<coins_flotate>();
			Obj("coinMesh", coin.transform, 0, 0, 0);
		}
		pm.coinsSet = Engine.Prefab(coins.gameObject).transform;
	}

	static Transform Off(Transform t)
	{
		t.gameObject.SetActive(false);
		return t;
	}

	/// <summary>A trigger box 4 high, tagged as the rider's OnTriggerEnter reads it.</summary>
	static BoxCollider Box(Transform t, string tag, float width, float depth)
	{
		t.gameObject.tag = tag;
		BoxCollider c = t.gameObject.AddComponent<BoxCollider>();
		c.isTrigger = true;
		c.size = new Vector3(width, 4, depth);
		return c;
	}

	static Transform Thing(string name, string tag, float width, float depth)
	{
		return Engine.Prefab(Box(Obj(name, null, 0, 0, 0), tag, width, depth)).transform;
	}

	/// <summary>A traffic prefab: its body on the sphere-cast layer, its overtake trigger covering the next lanes.</summary>
	static Transform Car(string name, string overtake, float length)
	{
		GameObject car = new GameObject(name);
		car.layer = CarLayer;
		car.AddComponent<BoxCollider>().size = new Vector3(2.4f, 3, length);
		car.AddComponent<CarScript>().carRenderer = car.AddComponent<MeshRenderer>();
		Box(Obj(overtake, car.transform, 0, 0, 0), "Untagged", 12, length + 2);
		return Engine.Prefab(car).transform;
	}
}
