/*
 * Plays the fight levels from the menu and then drives EnemyController directly through
 * setCurrentStateTo, attack and field writes. It checks the resulting life, player counters, turn
 * flag, effects and time scale. Play enters a level through its menu button. E gives 1-based
 * access to EnemyManager's enemy list. Seed fixes UnityEngine.Random so attack's roll can be
 * steered. Each test starts the game afresh through Steps.Start, so no state carries between them.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Checks;
using S = UnityEngine.ENEMY_FIGHT_STATES;
using Random = UnityEngine.Random;

/// <summary>The fight levels: played through the example, then EnemyController's rules.</summary>
public class FightTests
{
	/// <summary>
	/// Each value is the x of a level button on the menu, tapped at y 80 by Play; MenuTests taps
	/// the same points to load FIGHT4 and FIGHT_ENDLESS.
	/// </summary>
	const string Fight4 = "480", Fight5 = "600", Endless = "840";

	static PlayerController P { get { return PlayerController.SharedInstance; } }
	/// <summary>
	/// n counts from 1, so E(1) is enemies[0].
	/// </summary>
	static EnemyController E(int n) { return EnemyManager.SharedInstance.enemies[n - 1]; }

	// From the menu's level button; the scene has run about 0.3 s when this returns.
	static void Play(string x)
	{
		// The 10 s wait covers the splash screens up to the main menu. The 2 s after the tap lets
		// the loading screen hand over to the level.
		Steps.Start();
		Steps.Run("wait 10 tap " + x + " 80 wait 2");
	}

	static int Copies(string name)
	{
		// Instantiated prefabs carry Unity's "(Clone)" suffix, so this counts live copies of one
		// prefab; FindObjectsOfType returns only active objects.
		return UnityEngine.Object.FindObjectsOfType(typeof(GameObject)).Count(o => o.name == name + "(Clone)");
	}

	// A seed whose first roll of 0..99 passes the test.
	static int Seed(Func<int, bool> roll)
	{
		// Tries seeds 0, 1, 2, … and returns the first whose Range(0, 100) draw, which is 0..99
		// with the top excluded, passes. A test the range can never satisfy keeps this loop going
		// forever.
		for (int s = 0; ; s++)
		{
			Random.seed = s;
			if (roll(Random.Range(0, 100)))
				return s;
		}
	}


	[Fact]
	public void NearestThreeCloseInAndHitThePlayer()
	{
		Play(Fight4);
		Assert.Equal(GAME_STATE.INGAMEFIGHT, GameStates.currentState);
		// Unselected enemies map to 0, so the first three hold attack slots 1 to 3 and the other
		// two hold none.
		Assert.Equal(new[] { 1, 2, 3, 0, 0 }, EnemyManager.SharedInstance.enemies.Select(e => e.isSelectedToAttack ? e.enemySelectedId : 0));
		// Until steps 60 frames per second, so this allows up to 300 frames for an enemy to land a
		// hit.
		Assert.True(Until(() => P.currentState == PLAYER_STATES.HURT || P.currentState == PLAYER_STATES.KICK_HURT, 5));
		EnemyController hitter = P.EnemySelectedToHit;
		Assert.True(hitter.isSelectedToAttack);
		Assert.True(Vector3.Distance(hitter.transform.position, P.transform.position) < 5);
		Assert.Contains(hitter.currentState, new[] { S.LEFTPUNCH, S.RIGHTPUNCH, S.PUNCH_KICK });
		Assert.True(Until(() => Copies("PunchEffect") > 0, .5f));
		// The first operand uses Unity's bool conversion on the component, so clip is only read
		// when an AudioSource exists.
		Assert.Contains(new[] { hitter.leftPunchPos, hitter.rightPunchPos }, t => t.GetComponent<AudioSource>() && t.GetComponent<AudioSource>().clip.name.StartsWith("ENEMY_HIT"));
		// Enemy 2 walked in behind enemy 1 and stepped aside.
		Assert.NotNull(E(2).sidepos);
		// The unselected stand and face the player.
		Vector3 toPlayer = (P.transform.position - E(4).transform.position).normalized;
		// A dot product above 0.99 between unit vectors means the enemy faces within about 8
		// degrees of the player.
		Assert.True(Vector3.Dot(E(4).transform.forward, toPlayer) > .99f);
		Assert.Equal(S.IDLE, E(4).currentState);
		NoException();
	}

	[Fact]
	public void HitsTakeLifeAndALethalOneFellsAndSelectsTheNext()
	{
		Play(Fight4);
		EnemyController e = E(1);
		e.setCurrentStateTo(S.HURT);
		Assert.True(e.lifeBar.gameObject.activeSelf);
		// After one HURT at this level the bar's fill keeps 0.93 of its x scale, compared to 3
		// decimals.
		Assert.Equal(.93f, e.lifeBar.fill.localScale.x, 3);
		Assert.Equal(1, P.isFirstStrike);
		Assert.Equal(1, P.totalFirstStrikeHits);
		// With the combo-shot flag raised, the next hit counts toward the combo totals.
		P.isPlayingComboShot = true;
		e.setCurrentStateTo(S.KICK_HURT);
		Assert.True(P.isComboAttack);
		Assert.Equal(1, P.totalComboHits);
		// Within 2.1 s the first-strike counter moves on to 2 and the combo flag drops.
		Steps.Run("wait 2.1");
		Assert.Equal(2, P.isFirstStrike);
		Assert.False(P.isComboAttack);

		// This lowered life makes the next HURT, still taken during the combo shot, lethal. That
		// hit turns into COMBO_KICK_FALL.
		e.life = 10;
		e.setCurrentStateTo(S.HURT);
		P.isPlayingComboShot = false;
		Assert.Equal(S.COMBO_KICK_FALL, e.currentState);
		Assert.True(e.isDead);
		Assert.True(P.isDeathBlow);
		// The hit and the fall each set the life at or below 0 during the combo shot.
		Assert.Equal(2, P.totalDeathBlowHits);
		// The freed slot goes to enemy 4, the next one without a slot, and it takes id 4.
		Assert.True(E(4).isSelectedToAttack);
		Assert.Equal(4, E(4).enemySelectedId);
		Assert.False(e.isSelectedToAttack);
		Assert.True(Until(() => Copies("DustEffect") == 1, 1));
		// After 1.5 s the fallen enemy's controller is disabled and the death-blow flag is
		// cleared.
		Steps.Run("wait 1.5");
		Assert.False(e.enabled);
		Assert.False(P.isDeathBlow);
		NoException();
	}

	[Fact]
	public void FinishersDrainLifeWithTheClip()
	{
		Play(Fight4);
		EnemyController g = E(1);
		// Grab-hurt drains life along the clip. At half the clip, 60 × 0.5 leaves about 30, so
		// 29..31 is the allowed range.
		g.life = 60;
		g.setCurrentStateTo(S.COMBO_GRAB_HURT);
		AnimationState grab = g.animation_Child["combo_grab_hurt"];
		Assert.True(Until(() => grab.normalizedTime >= .5f, 3));
		Assert.InRange(g.life, 29, 31);
		Assert.True(Until(() => !g.enabled, 3));
		Assert.Equal(0, g.life);

		EnemyController p = E(2);
		p.life = 40;
		p.setCurrentStateTo(S.COMBO_PUNCH_HURT);
		// Records each change of Time.timeScale from a starting 1. The punch finisher is expected
		// to slow to 0.25 twice and to restore 1 after each.
		var scales = new System.Collections.Generic.List<float> { 1 };
		Assert.True(Until(() =>
		{
			if (Time.timeScale != scales.Last()) scales.Add(Time.timeScale);
			return !p.enabled;
		}, 10));
		Assert.Equal(new[] { 1, .25f, 1, .25f, 1 }, scales);
		Assert.Equal(0, p.life);
		Assert.Equal(1, Copies("BloodSplash"));
		NoException();
	}

	[Fact]
	public void FallenGetUpAndTheRoomsEnemiesWalkToTheirSpawnPoints()
	{
		Play(Endless);
		EnemyController back = E(1), front = E(2);
		// A kick fall ends in BACK_GETUP, and a combo hurt ends in FRONT_GETUP.
		back.setCurrentStateTo(S.COMBO_KICK_FALL);
		front.setCurrentStateTo(S.COMBO_HURT);
		Assert.True(Until(() => back.currentState == S.BACK_GETUP, 3));
		Assert.True(Until(() => front.currentState == S.FRONT_GETUP, 3));
		Assert.True(Until(() => back.currentState == S.IDLE || back.currentState == S.MOVE, 2));
		Assert.True(Until(() => front.currentState != S.FRONT_GETUP, 2));
		Assert.Equal(80, front.life);

		// Range(5, 3) yields enemies 5, 6 and 7. Within 10 s each must stand idle outside the
		// room, and enemy n stands within 1 unit of spawnPoints[n − 5].
		Assert.True(Until(() => Enumerable.Range(5, 3).All(n => E(n).currentState == S.IDLE && E(n).isOutSideRoom), 10));
		Assert.Equal(3, EnemyManager.SharedInstance.enemyOutsideRoom);
		for (int n = 5; n <= 7; n++)
			Assert.True(Vector3.Distance(E(n).transform.position, EnemyManager.SharedInstance.spawnPoints[n - 5].position) < 1);
		NoException();
	}

	[Fact]
	public void PauseHoldsTheEnemiesAndResumeLetsThemOn()
	{
		Play(Fight4);
		// The fight HUD's pause button is at this point. In RobberyTests the pause tap sits at 816
		// 30, and Resume at 480 276 is shared.
		Steps.Run("tap 931 30");
		Assert.Equal(GAME_STATE.PAUSEMENU, GameStates.currentState);
		Steps.Run("wait 1");
		// Sampled after 1 s so that movement already under way has settled. The next 2 s must
		// leave the position exactly unchanged.
		Vector3 at = E(1).transform.position;
		Steps.Run("wait 2");
		Assert.Equal(at, E(1).transform.position);
		Assert.Equal(S.IDLE, E(1).currentState);
		Steps.Run("tap 480 276");
		Assert.Equal(GAME_STATE.INGAMEFIGHT, GameStates.currentState);
		Assert.Equal(1, Time.timeScale);
		Assert.True(Until(() => P.currentState == PLAYER_STATES.HURT || P.currentState == PLAYER_STATES.KICK_HURT, 5));
		NoException();
	}

	[Fact]
	public void DamageGoesByStateAndStrength()
	{
		Play(Fight5); // enemyStrength 5
		P.damageGivenValue = 3;
		EnemyController e = E(1);
		// Each row gives the hurt state, the combo-shot flag, the life lost at strength 5 and how
		// many times damageGivenValue 3 adds to specialDamageValue. For example, PUNCH_KICK_HURT
		// takes 100 to 80 and adds 6; FRONT_KICK_HURT adds nothing.
		var hits = new[] {
			Tuple.Create(S.HURT, false, 5f, 1), Tuple.Create(S.HURT, true, 10f, 1),
			Tuple.Create(S.KICK_HURT, false, 10f, 1), Tuple.Create(S.KICK_HURT, true, 15f, 1),
			Tuple.Create(S.FRONT_KICK_HURT, false, 10f, 0), Tuple.Create(S.COMBO_HURT, false, 20f, 1),
			Tuple.Create(S.PUNCH_KICK_HURT, false, 20f, 2) };
		foreach (var hit in hits)
		{
			// Life is reset to 100 before every row, so each row measures one hit alone.
			e.life = 100;
			P.isPlayingComboShot = hit.Item2;
			float special = P.specialDamageValue;
			e.setCurrentStateTo(hit.Item1);
			Assert.Equal(100 - hit.Item3, e.life);
			Assert.Equal(special + 3 * hit.Item4, P.specialDamageValue);
		}
	}

	[Fact]
	public void TheRollPicksTheAttack()
	{
		Play(Fight4);
		EnemyController e = E(5);
		// The roll splits 0..99 into 36 left punches, 35 right punches, 25 punch-kicks and 4
		// idles.
		foreach (var pick in new[] {
			Tuple.Create(0, 35, S.LEFTPUNCH), Tuple.Create(36, 70, S.RIGHTPUNCH),
			Tuple.Create(71, 95, S.PUNCH_KICK), Tuple.Create(96, 99, S.IDLE) })
		{
			e.setCurrentStateTo(S.IDLE);
			// A turn taken in the previous pass would make attack() refuse this one.
			EnemyManager.SharedInstance.isEnemyAttacking = false;
			// Seed leaves the generator past its trial draw, so re-seeding rewinds it. attack()
			// then draws that same roll first.
			Random.seed = Seed(r => r >= pick.Item1 && r <= pick.Item2);
			e.attack();
			Assert.Equal(pick.Item3, e.currentState);
			// 96..99 attacks not and leaves the turn free.
			Assert.Equal(pick.Item3 != S.IDLE, EnemyManager.SharedInstance.isEnemyAttacking);
		}
	}

	[Fact]
	public void OneEnemyAttacksAtATime()
	{
		Play(Fight4);
		foreach (EnemyController x in EnemyManager.SharedInstance.enemies)
			x.isSelectedToAttack = false; // no one else takes a turn
		EnemyController first = E(4), second = E(5);
		EnemyManager.SharedInstance.isEnemyAttacking = false;
		Random.seed = Seed(r => r <= 35);
		first.attack();
		Assert.Equal(S.LEFTPUNCH, first.currentState);
		// The turn flag from the first attack holds this one at IDLE.
		second.attack();
		Assert.Equal(S.IDLE, second.currentState);
		// Sent back to IDLE, the second leaves the first its turn.
		Assert.True(EnemyManager.SharedInstance.isEnemyAttacking);
		// Out of reach, the punch ends at its clip's end and frees the turn.
		Assert.True(Until(() => first.currentState == S.IDLE, 2));
		Assert.False(EnemyManager.SharedInstance.isEnemyAttacking);
		// The earlier attacks used up the seeded roll, so it is set again for the second enemy's
		// turn.
		Random.seed = Seed(r => r <= 35);
		second.attack();
		Assert.Equal(S.LEFTPUNCH, second.currentState);
	}

	[Fact]
	public void AFallenEnemyStaysDownHalfASecond()
	{
		Play(Fight4);
		EnemyController e = E(2);
		e.setCurrentStateTo(S.COMBO_HURT);
		AnimationState clip = e.animation_Child["combo_hurt"];
		// Waits until 85% of the fall clip has played. 0.4 s later the enemy still lies there with
		// the clip held at 0.95..0.97. By 0.6 s it is getting up.
		Assert.True(Until(() => clip.normalizedTime >= .85f, 3));
		Steps.Run("wait 0.4");
		Assert.Equal(S.COMBO_HURT, e.currentState);
		Assert.InRange(clip.normalizedTime, .95f, .97f);
		Steps.Run("wait 0.2");
		Assert.Equal(S.FRONT_GETUP, e.currentState);
	}
}
