using System.Linq;
using UnityEngine;
using Xunit;
using static Checks;

/// <summary>The bike levels: played through the example's steps, then the rules.</summary>
public class BikeTests
{
	// The menu comes up (10 s), then the steps run. A level loads 1.7 s after `load`, its intro
	// ends at 4.7 s, GO shows at 7.7 s and the race runs from 8.7 s.
	static BikeController Play(string steps)
	{
		Steps.Start();
		Steps.Run("wait 10 " + steps);
		return BikeController.SharedInstance;
	}

	// A level 0.3 s into its race, PatternManager's placing cancelled before GO: the road stays
	// empty and a test puts in front of the rider what it needs.
	static BikeController Race(string steps)
	{
		// The load plus 7.5 s is 0.2 s before GO at 7.7 s; the 1.5 s wait then ends at 9.0 s,
		// which is 0.3 s past the race start at 8.7 s.
		Play(steps + " wait 7.5");
		PatternManager.SharedInstance.CancelInvoke("generatePattern");
		Steps.Run("wait 1.5");
		return BikeController.SharedInstance;
	}

	// Lays the track pieces until the finish line shows and puts the rider just before it.
	static void Finish(BikeController b)
	{
		PatternManager pm = PatternManager.SharedInstance;
		// The loop stops at the first setNextPattern call after which the finish line is active.
		while (!pm.finishedLine.gameObject.activeSelf)
			pm.setNextPattern();
		// The rider starts 5 units short of the line along z, so the 3 s wait gives it time to
		// ride over the line.
		b.transform.position = pm.finishedLine.position - Vector3.forward * 5;
		Steps.Run("wait 3");
	}

	static T Ahead<T>(T o, float dz) where T : Component
	{
		Vector3 p = BikeController.SharedInstance.transform.position;
		// The object keeps its own height but takes the rider's x and a z dz further on, so it
		// lies in the rider's path. The same object is returned, so a fresh copy can be placed in
		// one call.
		o.transform.position = new Vector3(p.x, o.transform.position.y, p.z + dz);
		return o;
	}


	[Fact]
	public void TheIntroEndsThenTheCountdownStartsClockAndNitro()
	{
		// 3 s after the load falls inside the intro (1.7 s to 4.7 s), so the clock still shows its
		// full 04:00 and the camera animation is still playing.
		BikeController b = Play("pref isBikeActive 1 load BIKE1 wait 3");
		Assert.True(Drew("04:00") && Camera.main.animation.isPlaying);
		// The mouse is held through the countdown. On every frame the brake must be applied
		// exactly when the bike is ready, so the held press has no effect before GO.
		Input.mousePosition = new Vector3(60, 50, 0);
		Input.SetMouseButton(true);
		string seen = "";
		for (int i = 0; i < 600 && !b.isReadyToGo; i++)
		{
			Engine.Frame();
			Assert.Equal(b.isReadyToGo, b.isBreakApply);
			// Text is appended only when it changes, so each countdown text counts once and the
			// string must read 321GO in order.
			if (!seen.EndsWith("" + b.guiCountDown.text)) seen += b.guiCountDown.text;
		}
		Input.SetMouseButton(false);
		Assert.Equal("321GO", seen);
		Assert.False(Camera.main.animation.isPlaying);
		// 0.1 s after GO the clock has ticked down from 04:00 to 03:59.
		Steps.Run("wait 0.1");
		Assert.True(Drew("03:59"));
		// The first nitro charge comes about 2 s after GO: there is none at 1.9 s and one at 2.1
		// s.
		Steps.Run("wait 1.8");
		Assert.Equal(0, b.nitroCount);
		Steps.Run("wait 0.2");
		Assert.Equal(1, b.nitroCount);
		NoException();
	}

	[Fact]
	public void TheEndlessClockCountsUp()
	{
		Play("load BIKE_ENDLESS wait 3");
		Assert.True(Drew("00:00"));
		// 3 + 8.5 s is 11.5 s after the load, which is 3.8 s past GO at 7.7 s, so a clock counting
		// up from GO shows 00:03.
		Steps.Run("wait 8.5");
		Assert.True(Drew("00:03") && Drew("TEX_MAXKM_BG"));
		NoException();
	}

	[Fact]
	public void TiltSteersWithinTheRoadAndTheBrakeSlowsWithItsSound()
	{
		BikeController b = Race("pref isBikeActive 1 load BIKE1");
		// Tilting 0.3 for 2 s and then riding straight leaves the rider at exactly x 8, where the
		// steering stops.
		Steps.Run("tilt 0.3 wait 2 tilt 0 wait 2");
		Assert.Equal(8, b.transform.position.x);
		Assert.True(Drew("HEALTH") && Drew("DIST_TRAVELLED") && Drew("DISTANCE_BIKE") && Drew("TEX_SPEED_BG") && Drew("COINS"));
		float speed = b.bikeSpeed;
		// The brake spot is held for 2 s. The speed must drop by more than 20, and the camera
		// target's audio must carry the brake clip.
		Steps.Run("hold 60 590 2");
		Assert.True(b.bikeSpeed < speed - 20);
		Assert.Equal("BIKE_BRAKE", b.CameraTarget.GetComponent<AudioSource>().clip.name);
		NoException();
	}

	[Fact]
	public void NitroSpendsAChargeEvery1_2s()
	{
		BikeController b = Race("pref isBikeActive 1 load BIKE1");
		// 6 s of riding fills the nitro to 3 charges. The button at 902 582 starts the nitro
		// without spending a charge at once.
		Steps.Run("wait 6");
		Assert.Equal(3, b.nitroCount);
		Steps.Run("tap 902 582 wait 0.05");
		Assert.True(b.isNitroActivated);
		Assert.Equal(3, b.nitroCount);
		Steps.Run("wait 1");
		Assert.True(b.bikeSpeed > b.maxBikeSpeed + 10 && b.NitroTrail.gameObject.activeSelf);
		// Charges go at 1.2, 2.4 and 3.6 s after the tap. At 2.55 s one charge is left; at 3.65 s
		// none is left and the nitro has ended.
		Steps.Run("wait 1.5");
		Assert.Equal(1, b.nitroCount);
		Steps.Run("wait 1.1");
		Assert.Equal(0, b.nitroCount);
		Assert.False(b.isNitroActivated);
		// Refilling starts over: there is no charge about 2.85 s after the nitro ran out, and
		// there is one by 3.15 s.
		Steps.Run("wait 2.8");
		Assert.Equal(0, b.nitroCount);
		Steps.Run("wait 0.3");
		Assert.Equal(1, b.nitroCount);
	}

	[Fact]
	public void TheCyclesOneChargeLasts1_2s()
	{
		// Without the isBikeActive pref the level runs the cycle. The tap 2.3 s into the race uses
		// the single charge earned by then, and that charge is spent within 1.2 s.
		BikeController b = Race("load BIKE1");
		Steps.Run("wait 2 tap 902 582 wait 0.1");
		Assert.False(b.isBikeActive);
		Assert.True(b.isNitroActivated);
		Steps.Run("wait 1.1");
		Assert.False(b.isNitroActivated);
		Assert.Equal(0, b.nitroCount);
	}

	[Fact]
	public void ACarAheadCostsHealthHalvesTheSpeedAndBlinksAway()
	{
		BikeController b = Race("pref isBikeActive 1 pref obstacles 1 load BIKE1");
		Steps.Run("wait 3");
		CarScript car = Ahead(PatternManager.SharedInstance._Taxi[0].GetComponent<CarScript>(), 6);
		// Until waits for the crash. One car costs 4 of the 100 health and leaves the speed at 40.
		Until(() => b.isHitToObstacle, 10);
		Assert.Equal(96, b.health);
		Assert.Equal(40, b.bikeSpeed);
		bool blinked = false;
		// Across the 72 frames the car must be hidden at x 0 on some frame, and it must end up
		// shown again and parked at x 1000.
		for (int i = 0; i < 72; i++, Engine.Frame())
			blinked |= !car.carRenderer.enabled && car.transform.position.x == 0;
		Assert.True(blinked && car.carRenderer.enabled);
		Assert.Equal(1000, car.transform.position.x);
		NoException();
	}

	[Fact]
	public void SkidPatchesConesShieldsTimersCoinsAndOvertakes()
	{
		BikeController b = Race("pref isBikeActive 1 load BIKE1");
		Steps.Run("wait 2");
		PatternManager pm = PatternManager.SharedInstance;
		Ahead(pm._skidPatch1[0], 5);
		// Each pickup is set 5 ahead and is met within the 0.3 s wait. The skid costs 5, the cones
		// cost 10 (down to 85), and the shield gives 10 back (up to 95) and parks at x 1000.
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
		Assert.Equal(1000, pm.shieldPower[0].position.x);
		TimerScript timer = TimerScript.SharedInstance;
		int before = timer.seconds;
		Ahead(pm.timePower[0], 5);
		Steps.Run("wait 0.3");
		// The range is 4 to 5 s more: the upper bound is the pickup's gain, and the lower one
		// leaves room for one countdown tick during the 0.3 s wait.
		Assert.InRange(timer.seconds, before + 4, before + 5);
		// A fresh copy of the coin set is placed ahead; it adds 5 coins here.
		Ahead(Object.Instantiate(pm.coinsSet) as Transform, 5);
		Steps.Run("wait 0.8");
		Assert.Equal(5, b.rewardCoinsCollected);
		Transform van = Ahead(pm._Van[0], 10);
		// The van is moved 5 to the side so the rider passes it without a crash. Passing it counts
		// one overtake and draws +10 with a coin.
		van.position += Vector3.right * 5;
		Steps.Run("wait 0.5");
		Assert.Equal(1, b.OvertakePoints);
		Assert.True(Drew("+10") && Drew("TEX_COIN"));
		NoException();
	}

	[Fact]
	public void ARampJumpsAndTheFirstJumpShowsTheJumpCameraInSlowMotion()
	{
		BikeController b = Race("pref isBikeActive 1 load BIKE1");
		Steps.Run("wait 3");
		// The ramp is set 12 ahead, so the jump starts within the 0.3 s wait. 0.4 s later the jump
		// camera is on and time is nearly stopped; 2 s after that both are back to normal.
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
		BikeController b = Race("pref isBikeActive 1 load BIKE1");
		Steps.Run("wait 16");
		// 16 s of riding lands between 1 and 2 km, so exactly one kilometre marker must exist.
		Assert.InRange(b.transform.position.z, 1000, 2000);
		Assert.Equal(1, b.distKm);
		Assert.Single(Object.FindObjectsOfType(typeof(GameObject)), o => o.name.StartsWith("currentKms"));
	}

	[Fact]
	public void TheLastLapsWrapShowsTheFinishLineAndFinishingWins()
	{
		BikeController b = Race("pref isBikeActive 1 load BIKE1");
		PatternManager pm = PatternManager.SharedInstance;
		Steps.Run("wait 2");
		// After 2 s the second piece is active and starts at the first piece's head.
		Assert.Equal(1, pm.currentPatternId);
		Assert.True(pm.Patterns[1].gameObject.activeSelf);
		Assert.Equal(pm.Patterns[0].head.position, pm.Patterns[1].transform.position);
		// Six more pieces reach lap 3 with no finish line yet. Finish lays the rest, which gives
		// lap 4 and a line at 4 × 4674.394 = 18697.576.
		for (int i = 0; i < 6; i++)
			pm.setNextPattern();
		Assert.Equal(3, pm.LapCount);
		Assert.False(pm.finishedLine.gameObject.activeSelf);
		Finish(b);
		Assert.Equal(4, pm.LapCount);
		Assert.True(pm.finishedLine.gameObject.activeSelf);
		Assert.Equal(4 * 4674.394f, pm.finishedLine.position.z, 0);
		// A win at full health gives 3 stars, unlocks level 2 and pays the whole reward into the
		// coin total.
		Assert.Equal(1, b.GameSatus);
		Assert.Equal(3, b.rewardStars);
		// 03:57 left of 04:00.
		Assert.Equal("00:03", TimerScript.SharedInstance.elapsedTime);
		Assert.True(PopUpManager.SharedInstance.isLevelClearBike);
		Assert.Equal(LEANTWEEN_STATES.LEVELCLEARED_BIKE_POPUP, LeanTweenManager.SharedInstance.currentTween);
		Assert.Equal(2, PlayerPrefs.GetInt("levelUnlock"));
		Assert.Equal(b.rewardTotatReward, PlayerPrefs.GetInt("totalGameCoins"));
		NoException();
	}

	[Fact]
	public void TheClockAtZeroLosesWithAConsolation()
	{
		BikeController b = Race("load BIKE1");
		// The clock is set to 0:03, so it runs out within the 3.1 s wait. The rider has barely
		// moved, so the loss pays 10.
		TimerScript.SharedInstance.minutes = 0;
		TimerScript.SharedInstance.seconds = 3;
		Steps.Run("wait 3.1");
		Assert.Equal("00:00", TimerScript.SharedInstance.timeLabel);
		Assert.Equal(-1, b.GameSatus);
		Assert.Equal(10, b.rewardConsolation);
		Assert.True(PopUpManager.SharedInstance.isLevelFailedBike);
		Assert.Equal(10, PlayerPrefs.GetInt("totalGameCoins"));
		Assert.True(Drew("TEX_FAILED_BIKE") && Drew("10"));
		// 345 505 is the retry button. The 11 s wait passes the next race start at 9.4 s, so a new
		// controller and a running clock must be there.
		Steps.Run("tap 345 505 wait 11");
		Assert.Equal("BIKE1", Application.loadedLevelName);
		Assert.NotSame(b, BikeController.SharedInstance);
		Assert.True(TimerScript.SharedInstance.isTimeclockStarted);
		Assert.False(PopUpManager.SharedInstance.isLevelFailedBike);
		NoException();
	}

	[Fact]
	public void EndlessPaysItsTotalOnALoss()
	{
		BikeController b = Race("load BIKE_ENDLESS");
		Steps.Run("wait 2");
		// Health 5 and a taxi 6 ahead end the run. Health stops at 0, and the endless total is
		// paid even with no stars.
		b.health = 5;
		Ahead(PatternManager.SharedInstance._Taxi[0], 6);
		Assert.True(Until(() => PopUpManager.SharedInstance.isGameoverChaseSurvival, 3));
		Assert.Equal(0, b.health);
		Assert.Equal(0, b.rewardStars);
		Assert.True(b.rewardTotatReward > 0);
		Assert.Equal(b.rewardTotatReward, PlayerPrefs.GetInt("totalGameCoins"));
		Steps.Run("back wait 0.5");
		Assert.Equal(GAME_STATE.PAUSEMENU, GameStates.currentState);
	}

	[Fact]
	public void TheCutsceneRidesOneLapThenLoadsLevel1()
	{
		Play("load BIKE_CUTSCENE wait 9 tilt 0.3 wait 1.5 tilt 0 wait 60");
		Assert.Equal(1, PatternManager.SharedInstance.LapCount);
		Assert.True(PatternManager.SharedInstance.finishedLine.gameObject.activeSelf);
		Steps.Run("wait 10");
		Assert.Equal("Level1", Application.loadedLevelName);
		Assert.Equal(GAME_STATE.INGAMEROBERY, GameStates.currentState);
	}

	[Fact]
	public void UpgradesAndBonusesComeFromPlayerPrefs()
	{
		// Speed level 3 gives 90 and health level 2 gives 125. The skid then costs 5, which leaves
		// 120, and the 4.5 s wait adds 3, which makes 123.
		BikeController b = Race("pref isBikeActive 1 pref upgradeBike_maxBikeSpeed 3 pref upgradeBike_maxHealth 2 pref autoRepair 1 pref boostNitro 1 load BIKE1");
		Assert.Equal(90, b.maxBikeSpeed);
		Assert.Equal(125, b.maxHealth);
		Ahead(PatternManager.SharedInstance._skidPatch1[0], 5);
		Steps.Run("wait 0.3");
		Assert.Equal(120, b.health);
		Steps.Run("wait 4.5"); // repairs 1 every 1.5 s; nitro refills, held at the 3 charges of nitro level 3
		Assert.Equal(123, b.health);
		Assert.Equal(3, b.nitroCount);
		// The cycle reads its own upgrade keys: speed level 2 gives 75 and acceleration level 3
		// gives 1.
		BikeController c = Play("pref upgradeCycle_maxBikeSpeed 2 pref upgradeCycle_accelerationValue 3 load BIKE2 wait 2");
		Assert.Equal(75, c.maxBikeSpeed);
		Assert.Equal(1f, c.accelerationValue);
	}

	[Fact]
	public void ARampCalledToBlinkBlinksThenParks()
	{
		// Play is used, not Race, so pieces are still being laid. startBlinking hides the ramp at
		// once, and 1.3 s later it shows again, parked at x 1000.
		Play("pref isBikeActive 1 load BIKE1 wait 2");
		RampScript ramp = PatternManager.SharedInstance._ramp[0].GetComponent<RampScript>();
		ramp.startBlinking();
		Assert.False(ramp.rampRenderer.enabled);
		Steps.Run("wait 1.3");
		Assert.True(ramp.rampRenderer.enabled);
		Assert.Equal(1000, ramp.transform.position.x);
	}

	[Fact]
	public void PauseStopsTheRaceAndResumeRestartsIt()
	{
		BikeController b = Race("load BIKE1");
		// 930 30 is the pause button; z must hold to 1 decimal through 2 s. 480 276 resumes the
		// race, and 1 s of riding must then add more than 10.
		Steps.Run("tap 930 30 wait 0.1");
		Assert.Equal(GAME_STATE.PAUSEMENU, GameStates.currentState);
		float z = b.transform.position.z;
		Steps.Run("wait 2");
		Assert.Equal(z, b.transform.position.z, 1);
		Steps.Run("tap 480 276 wait 1");
		Assert.Equal(GAME_STATE.INGAME, GameStates.currentState);
		Assert.True(b.transform.position.z > z + 10);
	}

	// The rules

	[Fact]
	public void TheClockCarriesSecondsCapsAtAFullClockAndTimesOut()
	{
		Race("pref pushTime 1 load BIKE1");
		TimerScript t = TimerScript.SharedInstance;
		t.minutes = 1;
		t.seconds = 55;
		// 1:55 plus 2, plus the 8 from pushTime, is 1:65, which carries to 2:05. 5 more minutes
		// cap at 3:60, the full clock, and further seconds do not pass it.
		t.addTimeSec(2); // and 8 with pushTime
		Assert.Equal("2:5", t.minutes + ":" + t.seconds);
		t.addTimeMin(5);
		Assert.Equal("3:60", t.minutes + ":" + t.seconds);
		t.addTimeSec(5);
		Assert.Equal("3:60", t.minutes + ":" + t.seconds);
	}

	// The finish pays a star for health above 40 and one above 60, and 50 a star, the seconds left,
	// the coins and 10 an overtake.
	[Theory]
	[InlineData(60f, 2)]
	[InlineData(40f, 1)]
	public void StarsFollowHealth(float health, int stars)
	{
		BikeController b = Race("load BIKE1");
		// Health 60 is above 40 but not above 60, so it gets one star for that plus the base star,
		// making 2. Health 40 passes neither check and gets 1.
		b.health = health;
		b.rewardCoinsCollected = 30;
		b.OvertakePoints = 2;
		Finish(b);
		Assert.Equal(stars, b.rewardStars);
		Assert.Equal(stars, GameManager.SharedInstance.noOfStars);
		Assert.True(b.rewardTimeBonus > 200);
		// For example, with 2 stars the total is 100, plus the seconds left (over 200), plus 30
		// coins, plus 2 overtakes at 10 each.
		Assert.Equal(stars * 50 + b.rewardTimeBonus + 30 + 20, b.rewardTotatReward);
	}

	// A race lost on the clock pays by the share ridden and loses the coins collected.
	[Theory]
	[InlineData(0.3f, 20)]
	[InlineData(0.5f, 30)]
	[InlineData(0.9f, 40)]
	public void TheConsolationFollowsDistance(float share, int consolation)
	{
		BikeController b = Race("load BIKE1");
		b.rewardCoinsCollected = 30;
		// The rider moves forward by this share of the 4 laps, for example 0.5 × 18697.576 ≈
		// 9348.8 units. The clock set to 0:01 then runs out within the 1.2 s wait.
		b.transform.position += Vector3.forward * (share * 4 * 4674.394f);
		TimerScript.SharedInstance.minutes = 0;
		TimerScript.SharedInstance.seconds = 1;
		Steps.Run("wait 1.2");
		Assert.True(PopUpManager.SharedInstance.isLevelFailedBike);
		Assert.Equal(consolation, b.rewardConsolation);
		Assert.Equal(0, b.rewardCoinsCollected);
	}

	[Fact]
	public void HealthStopsAtZeroAndKeepsAWin()
	{
		BikeController b = Race("pref isBikeActive 1 load BIKE1");
		b.health = 5;
		Finish(b);
		Assert.Equal(1, b.GameSatus);
		// After the win the crash still takes health to 0, but the status stays 1 and no failed
		// popup opens.
		Ahead(PatternManager.SharedInstance._Taxi[0], 1);
		Steps.Run("wait 0.3");
		Assert.Equal(0, b.health);
		Assert.Equal(1, b.GameSatus);
		Assert.False(PopUpManager.SharedInstance.isLevelFailedBike);
	}

	[Fact]
	public void Level3Needs100CoinsLevel4_50OvertakesLevel5ItsTopSpeedCounter()
	{
		BikeController b = Race("load BIKE3");
		Assert.False(b.isMissionComplete);
		b.rewardCoinsCollected = 98;
		// 98 coins plus the 5 coins of a set passes 100.
		Ahead(Object.Instantiate(PatternManager.SharedInstance.coinsSet) as Transform, 3);
		Steps.Run("wait 0.5");
		Assert.True(b.isMissionComplete);
		b = Race("load BIKE4");
		b.OvertakePoints = 49;
		// A copy of gainningPoints adds the 50th overtake, which draws +1 and the count.
		Object.Instantiate(b.gainningPoints);
		Steps.Run("wait 0.1");
		Assert.True(b.isMissionComplete);
		Assert.True(Drew("+1") && Drew("Close Overtake : 50"));
		// Level 5: the counter grows 0.001 a physics step within 2 of top speed and completes past 10.
		b = Race("pref isBikeActive 1 load BIKE5");
		Assert.False(b.isMissionComplete);
		// 10 / 0.001 is 10000 physics steps, which is 200 s at 0.02 s a step, so Until is given
		// 240.
		Assert.True(Until(() => b.isMissionComplete, 240));
		Assert.True(Drew("10.0/10.0 KM"));
	}
}
