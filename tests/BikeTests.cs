using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The bike levels: each job of issue 4 through the example's steps, then the rules.</summary>
public class BikeTests
{
	// The menu comes up (10 s), then the steps run; a loaded level says GO about 7.7 s after its load.
	static BikeController Play(string steps)
	{
		Steps.Start();
		Steps.Run("wait 10 " + steps);
		return BikeController.SharedInstance;
	}

	// BIKE1 on the motorbike, stopped just before GO with PatternManager's placing cancelled (the road
	// stays empty), then raced for s seconds.
	static BikeController Empty(string prefs, float s)
	{
		BikeController b = Play(prefs + " pref isBikeActive 1 load BIKE1 wait 7.5");
		PatternManager.SharedInstance.CancelInvoke("generatePattern");
		Steps.Run("wait " + s);
		return b;
	}

	// Puts an object dz ahead of the rider, in its line.
	static T Ahead<T>(T o, float dz) where T : Component
	{
		Vector3 p = BikeController.SharedInstance.transform.position;
		o.transform.position = new Vector3(p.x, o.transform.position.y, p.z + dz);
		return o;
	}

	static bool Drew(string text) { return Engine.Drawn.Any(d => d.Text == text); }
	static void NoException() { Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Exception")); }

	[Fact]
	public void StartPlaysTheIntroThenCountsDownAndRunsTheClock()
	{
		BikeController b = Play("pref isBikeActive 1 load BIKE1 wait 3 hold 60 590 0.5");
		Assert.True(Drew("04:00"));
		Assert.Equal(0, b.transform.position.z);
		Assert.True(Camera.main.animation.isPlaying);
		string seen = "";
		for (int i = 0; i < 300; i++)
		{
			Engine.Frame();
			if (!seen.EndsWith(b.guiCountDown.text)) seen += b.guiCountDown.text;
		}
		Assert.Equal("321GO", seen);
		Steps.Run("wait 1.5");
		Assert.True(b.isReadyToGo);
		Assert.True(Drew("03:59"));
		Assert.Equal(0, b.nitroCount);
		Steps.Run("wait 1");
		Assert.Equal(1, b.nitroCount);
		Assert.True(b.transform.position.z > 5);
		NoException();
	}

	[Fact]
	public void EndlessClockCountsUp()
	{
		Play("load BIKE_ENDLESS wait 10.5");
		Assert.True(Drew("00:02"));
		Assert.True(Drew("BIKE_HUD_BG") && Drew("TEX_MAXKM_BG"));
		NoException();
	}

	[Fact]
	public void TiltSteersWithinTheRoadAndBrakeSlowsWithOneSound()
	{
		BikeController b = Empty("", 4);
		Assert.True(Drew("HEALTH") && Drew("DIST_TRAVELLED") && Drew("DISTANCE_BIKE") && Drew("TEX_SPEED_BG") && Drew("COINS"));
		Steps.Run("tilt 0.3 wait 2 tilt 0 wait 0.5");
		Assert.Equal(8, b.transform.position.x);
		float speed = b.bikeSpeed;
		Steps.Run("hold 60 590 2");
		Assert.True(b.bikeSpeed < speed - 20);
		AudioSource brake = b.CameraTarget.GetComponent<AudioSource>();
		Assert.Equal("BIKE_BRAKE", brake.clip.name);
		NoException();
	}

	[Fact]
	public void NitroSpendsAChargeAtOnceThenOneEvery1_2s()
	{
		BikeController b = Empty("", 6);
		Assert.Equal(3, b.nitroCount);
		Steps.Run("tap 902 582");
		Assert.True(b.isNitroActivated && b.NitroTrail.gameObject.activeSelf);
		Assert.Equal(2, b.nitroCount);
		Steps.Run("wait 2.5");
		Assert.Equal(0, b.nitroCount);
		Assert.False(b.isNitroActivated);
		Assert.True(b.bikeSpeed > b.maxBikeSpeed + 10);
		Steps.Run("wait 2.9");
		Assert.Equal(0, b.nitroCount);
		Steps.Run("wait 0.2");
		Assert.Equal(1, b.nitroCount);
	}

	[Fact]
	public void ACycleWithOneChargeEndsNitroAtOnce()
	{
		BikeController b = Play("load BIKE1 wait 10.5 tap 902 582");
		Assert.False(b.isBikeActive);
		Assert.Equal(0, b.nitroCount);
		Assert.False(b.isNitroActivated);
	}

	[Fact]
	public void HittingACarCostsHealthAndTheCarBlinksAway()
	{
		BikeController b = Empty("pref obstacles 1", 3);
		Transform car = Ahead(PatternManager.SharedInstance._Taxi[0], 8);
		Steps.Run("wait 0.5");
		Assert.Equal(96, b.health);
		Assert.Equal(b.maxBikeSpeed / 2, b.bikeSpeed, 0);
		Steps.Run("wait 1.2");
		Assert.Equal(1000, car.position.x);
		NoException();
	}

	[Fact]
	public void ConesSkidPatchesShieldsTimersCoinsAndOvertakes()
	{
		BikeController b = Empty("", 3);
		PatternManager pm = PatternManager.SharedInstance;
		Ahead(pm._skidPatch1[0], 5);
		Steps.Run("wait 0.3");
		Assert.Equal(BIKE_STATES.SKID, b.currentState);
		Assert.Equal(95, b.health);
		Steps.Run("wait 2");
		Object.Instantiate(pm.cone_3V, b.transform.position + Vector3.forward * 5, Quaternion.identity);
		Steps.Run("wait 0.3");
		Assert.Equal(85, b.health);
		Steps.Run("wait 2");
		Ahead(pm.shieldPower[0], 5);
		Steps.Run("wait 0.3");
		Assert.Equal(95, b.health);
		TimerScript timer = TimerScript.SharedInstance;
		int before = timer.seconds;
		Ahead(pm.timePower[0], 5);
		Steps.Run("wait 0.3");
		Assert.Equal(1000, pm.timePower[0].position.x);
		Assert.InRange(timer.seconds, before + 4, before + 5);
		Ahead(Object.Instantiate(pm.coinsSet) as Transform, 5);
		Steps.Run("wait 0.8");
		Assert.Equal(5, b.rewardCoinsCollected);
		Transform van = Ahead(pm._Van[0], 10);
		van.position += Vector3.right * 5;
		Steps.Run("wait 0.5");
		Assert.Equal(1, b.OvertakePoints);
		Assert.True(Drew("+10") && Drew("TEX_COIN"));
		NoException();
	}

	[Fact]
	public void ARampJumpsAndTheFirstJumpShowsTheJumpCameraInSlowMotion()
	{
		BikeController b = Empty("", 3);
		Ahead(PatternManager.SharedInstance._ramp[0], 12);
		Steps.Run("wait 0.3");
		Assert.Equal(BIKE_STATES.JUMP, b.currentState);
		Steps.Run("wait 0.4");
		Assert.True(b.jumpCamera.gameObject.activeSelf);
		Assert.True(Time.timeScale < 0.001f);
		Steps.Run("wait 2");
		Assert.False(b.jumpCamera.gameObject.activeSelf);
		Assert.Equal(1, Time.timeScale);
		Steps.Run("wait 1.5");
		Assert.Equal(BIKE_STATES.IDLE, b.currentState);
		NoException();
	}

	[Fact]
	public void AMarkerEachKilometre()
	{
		BikeController b = Empty("", 16);
		Assert.True(b.transform.position.z > 1000);
		Assert.Equal(1, b.distKm);
		Assert.Contains(Object.FindObjectsOfType(typeof(GameObject)), o => o.name.StartsWith("currentKms"));
	}

	[Fact]
	public void FinishingTheLapsWinsAndPays()
	{
		BikeController b = Empty("", 1);
		PatternManager pm = PatternManager.SharedInstance;
		for (int i = 0; i < 7; i++)
			pm.setNextPattern();
		Assert.Equal(4, pm.LapCount);
		Assert.True(pm.finishedLine.gameObject.activeSelf);
		b.transform.position = pm.finishedLine.position - Vector3.forward * 10;
		Steps.Run("wait 3");
		Assert.Equal(1, b.GameSatus);
		Assert.Equal(3, b.rewardStars);
		Assert.True(PopUpManager.SharedInstance.isLevelClearBike);
		Assert.Equal(2, PlayerPrefs.GetInt("levelUnlock"));
		Assert.Equal(b.rewardTotatReward, PlayerPrefs.GetInt("totalGameCoins"));
		NoException();
	}

	[Fact]
	public void TheClockAtZeroLosesWithAConsolation()
	{
		BikeController b = Empty("", 1);
		TimerScript.SharedInstance.minutes = 0;
		TimerScript.SharedInstance.seconds = 3;
		Steps.Run("wait 3.5");
		Assert.Equal(-1, b.GameSatus);
		Assert.Equal(10, b.rewardConsolation);
		Assert.True(PopUpManager.SharedInstance.isLevelFailedBike);
		Assert.Equal(10, PlayerPrefs.GetInt("totalGameCoins"));
	}

	[Fact]
	public void EndlessPaysItsTotalOnALoss()
	{
		BikeController b = Play("load BIKE_ENDLESS wait 12");
		b.SendMessage("setHealthBy", 500f);
		Steps.Run("wait 0.1");
		Assert.True(PopUpManager.SharedInstance.isGameoverChaseSurvival);
		Assert.Equal(b.rewardTotatReward, PlayerPrefs.GetInt("totalGameCoins"));
		Assert.Equal(0, b.rewardStars);
	}

	[Fact]
	public void TheCutscenesFinishLineLoadsLevel1()
	{
		BikeController b = Play("load BIKE_CUTSCENE wait 9");
		PatternManager.SharedInstance.setNextPattern();
		b.transform.position = PatternManager.SharedInstance.finishedLine.position - Vector3.forward * 5;
		Steps.Run("wait 3");
		Assert.Equal("Level1", Application.loadedLevelName);
		Assert.Equal(GAME_STATE.INGAMEROBERY, GameStates.currentState);
	}

	[Fact]
	public void UpgradesAndBonusesComeFromPlayerPrefs()
	{
		BikeController b = Empty("pref upgradeBike_maxBikeSpeed 3 pref upgradeBike_maxHealth 2 pref autoRepair 1 pref boostNitro 1", 1);
		Assert.Equal(90, b.maxBikeSpeed);
		Assert.Equal(125, b.maxHealth);
		b.SendMessage("setHealthBy", 20f);
		Steps.Run("wait 3");
		Assert.Equal(107, b.health);
		Assert.Equal(3, b.nitroCount);
		BikeController c = Play("pref upgradeCycle_maxBikeSpeed 2 pref upgradeCycle_accelerationValue 3 load BIKE2 wait 1");
		Assert.Equal(75, c.maxBikeSpeed);
		Assert.Equal(1f, c.accelerationValue);
	}

	[Fact]
	public void RampBlinksThenParks()
	{
		Play("pref isBikeActive 1 load BIKE1 wait 2");
		RampScript ramp = PatternManager.SharedInstance._ramp[0].GetComponent<RampScript>();
		ramp.transform.position = new Vector3(0, 0, 50);
		ramp.startBlinking();
		Assert.False(ramp.rampRenderer.enabled);
		Steps.Run("wait 1.3");
		Assert.True(ramp.rampRenderer.enabled);
		Assert.Equal(1000, ramp.transform.position.x);
	}

	[Fact]
	public void PauseStopsTheRaceAndResumeRestartsIt()
	{
		BikeController b = Empty("", 2);
		Steps.Run("tap 930 30");
		Assert.Equal(GAME_STATE.PAUSEMENU, GameStates.currentState);
		float z = b.transform.position.z;
		Steps.Run("wait 2");
		Assert.Equal(z, b.transform.position.z, 1);
		Steps.Run("tap 480 276 wait 1");
		Assert.Equal(GAME_STATE.INGAME, GameStates.currentState);
		Assert.True(b.transform.position.z > z + 20);
	}

	// Rules

	[Fact]
	public void CountdownTimeAddsCarryAndCapAndTimeOut()
	{
		BikeController b = Empty("pref pushTime 1", 0);
		TimerScript t = TimerScript.SharedInstance;
		t.minutes = 1; t.seconds = 55;
		t.addTimeSec(2);     // 2 + 8 with pushTime
		Assert.Equal(2, t.minutes); Assert.Equal(5, t.seconds);
		t.addTimeMin(5);
		Assert.Equal(3, t.minutes); Assert.Equal(60, t.seconds);
		t.addTimeSec(5);
		Assert.Equal(3, t.minutes); Assert.Equal(60, t.seconds);
		t.minutes = 0; t.seconds = 2;
		Steps.Run("wait 2");
		Assert.Equal("00:00", t.timeLabel);
		Assert.Equal(-1, b.GameSatus);
	}

	[Fact]
	public void StarsFollowHealthAndConsolationFollowsDistance()
	{
		BikeController b = Empty("", 0);
		TimerScript.SharedInstance.minutes = 1; TimerScript.SharedInstance.seconds = 45;
		b.rewardCoinsCollected = 30; b.OvertakePoints = 2;
		foreach (var c in new[] { (100f, 3), (60f, 2), (40f, 1) })
		{
			b.health = c.Item1;
			b.SendMessage("calculateRewards", true);
			Assert.Equal(c.Item2, b.rewardStars);
		}
		Assert.Equal(50 + 105 + 30 + 20, b.rewardTotatReward);
		foreach (var c in new[] { (0.1f, 10), (0.3f, 20), (0.5f, 30), (0.9f, 40) })
		{
			b.distTravelled = c.Item1;
			b.SendMessage("calculateRewards", false);
			Assert.Equal(c.Item2, b.rewardConsolation);
		}
		Assert.Equal(0, b.rewardCoinsCollected);
	}

	[Fact]
	public void HealthStopsAtZeroAndKeepsAWin()
	{
		BikeController b = Empty("", 0);
		b.GameSatus = 1;
		b.SendMessage("setHealthBy", 150f);
		Assert.Equal(0, b.health);
		Assert.Equal(1, b.GameSatus);
	}

	[Fact]
	public void MissionsOfLevels3To5()
	{
		BikeController b = Play("load BIKE3 wait 9");
		Assert.False(b.isMissionComplete);
		b.rewardCoinsCollected = 99;
		Ahead(Object.Instantiate(PatternManager.SharedInstance.coinsSet) as Transform, 5);
		Steps.Run("wait 0.5");
		Assert.True(b.isMissionComplete);
		b = Play("load BIKE4 wait 9");
		b.OvertakePoints = 48;
		Object.Instantiate(b.gainningPoints);
		Assert.True(b.isMissionComplete);
		Assert.True(Drew("+1"));
	}
}
