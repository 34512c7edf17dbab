/*
 * Drives the player's bike or cycle through a lane race and draws its HUD. Start reads upgrade
 * levels and bonus flags from PlayerPrefs. StartBike clears isPlayingCamera and StartRace sets
 * isReadyToGo, and both must happen before FixedUpdate moves anything. After that, each
 * FixedUpdate runs handleMovement (tilt steering, speed easing, CharacterController move,
 * sphere-cast hit test) and then the animation-state delegate chosen by setCurrentStateTo. OnGUI
 * reads brake and nitro input every frame and runs the win or lose path once GameSatus leaves 0,
 * with isCallOnce guarding it. Nitro alternates between two InvokeRepeating timers, one refilling
 * charges and one spending them.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;

public class BikeController : MonoBehaviour
{
	/// <summary>
	/// Cached scene instance behind SharedInstance.
	/// </summary>
	private static BikeController _instance = null;

	public static BikeController SharedInstance
	{
		get
		{
			// The scene is searched only while nothing is cached, so with no BikeController
			// present every access searches again and returns null.
			if (_instance == null)
			{ 
				_instance = FindObjectOfType(typeof(BikeController)) as BikeController;
			}
			return _instance;
		}
	}
	public Transform myTransform;
	public Transform backWheel, CameraTarget, LanesObject, fadeEffect;
	public float brakeSpeed;
	public Animation animaitonChild;
	public int nitroCount;
	public bool isNitroActivated;
	public bool isHitToObstacle, isBreakApply;
	public float maxBikeSpeed;
	/// <summary>
	/// Rebuilt each step from the transform's forward vector, with z then replaced by the distance
	/// for that step.
	/// </summary>
	private Vector3 directionVector;
	public delegate void CurrentState();
	/// <summary>
	/// Called once per FixedUpdate after movement. setCurrentStateTo always assigns it together
	/// with currentState, so the two stay paired.
	/// </summary>
	public CurrentState _currentState;
	public BIKE_STATES currentState;
	public bool isPlayingCamera = true;
	public float bikeSpeed = 80f;
	public float wheelRotateSpeed = 80f;
	public float bikeSideSpeed = 80f;
	/// <summary>
	/// Steering rotation is applied only while the absolute tilt is at or below this value.
	/// Stronger tilt leaves the current angles as they are.
	/// </summary>
	private float accelerationDeadZone = 0.4f;
	/// <summary>
	/// Added to the speed target while nitro is active. UpgradeBike and UpgradeCycle overwrite it
	/// only for the upgrade levels they list.
	/// </summary>
	private int nitroSpeed = 80;
	public float accelerationValue = 1.2f;
	public CharacterController bikeCharacterController;
	public Renderer backlight;

	public float health;
	public int maxHealth;
	public bool isBikeActive;
	public Transform bikeHitEffect, jumpCamera;
	/// <summary>
	/// Each flag holds the raw PlayerPrefs int, and the code treats 1 as on.
	/// </summary>
	public int isBonusAutoRepair, isBonusLessDamage, isBonusTimeValue, isBonusExtraCoins, isBonusNitroFillRate;
	public int OvertakePoints;
	/// <summary>
	/// Multiplies tilt into yaw and roll. SpeedWait holds it at 0 for the first 0.4 s, so the bike
	/// cannot turn at launch.
	/// </summary>
	private int AcclereometerSpeed = 100;
	public GameObject gainningPoints, currentKms;
	/// <summary>
	/// World units per lap. handleMovement divides by this times the lap count to turn distance
	/// into a 0..1 progress value.
	/// </summary>
	private float oneLapDistance = 4674.394f;
	void Start()
	{
		// -1 is Unity's SleepTimeout.NeverSleep, which keeps the screen on during play.
		Screen.sleepTimeout = -1;
		myTransform = this.transform;
		// Progress in distTravelled is the straight-line distance from this point.
		startPos = myTransform.position;
		if (backlight)
		{
			backlight.enabled = false;
		}

		// Must run before health is set, because the upgrade methods set maxHealth.
		if (isBikeActive)
			UpgradeBike();
		else
			UpgradeCycle();

		health = maxHealth;
		isBonusAutoRepair = PlayerPrefs.GetInt("autoRepair");
		isBonusLessDamage = PlayerPrefs.GetInt("obstacles");
		isBonusTimeValue = PlayerPrefs.GetInt("pushTime");
		isBonusExtraCoins = PlayerPrefs.GetInt("starAchive");
		isBonusNitroFillRate = PlayerPrefs.GetInt("boostNitro");

		// Restores 1 health every 1.5 s, capped at maxHealth, and only for the bike.
		if (isBonusAutoRepair == 1 && isBikeActive)
			InvokeRepeating("AutoRepairBonus", 0.1f, 1.5f);
		totalCoinsCollected = 0;
		setCurrentStateTo(BIKE_STATES.IDLE_WITH_LEG_DOWN);
		FlurryIntegration.SharedInstance.LogTimeEventsFlurry(Application.loadedLevelName);
	}

	void AutoRepairBonus()
	{
		AddHealth(1); 
	}

	/// <summary>
	/// Starts the background sound and SpeedWait and leaves camera mode. After this, FixedUpdate
	/// waits only on isReadyToGo.
	/// </summary>
	public void StartBike()
	{

		MySound.playSound(SOUND_CLIP.BACKGROUND, Camera.main.transform, true);

		StartCoroutine(SpeedWait());
		isPlayingCamera = false;

		fadeEffect.gameObject.SetActive(true);
	}

	/// <summary>
	/// Grows the countdown text by 2 points per call and cancels its own repeat once the size
	/// reaches 128.
	/// </summary>
	void setFontScale()
	{
		if (guiCountDown.GetComponent<GUIText>().fontSize < 128)
		{
			guiCountDown.GetComponent<GUIText>().fontSize += 2;
		}
		else
		{
			CancelInvoke("setFontScale");
		}
	}

	/// <summary>
	/// Shows 3, 2 and 1, then "GO", each for waitTime seconds, so the countdown takes 4 × waitTime.
	/// Each label restarts from font size 0 and grows through setFontScale.
	/// </summary>
	public IEnumerator StartRace(float waitTime)
	{
		int count = 3;

		while (count >= 1)
		{
			guiCountDown.text = count.ToString();
			guiCountDown.GetComponent<GUIText>().fontSize = 0;
			InvokeRepeating("setFontScale", 0.0f, 0.01f);
			MySound.playSound(SOUND_CLIP.TING, guiCountDown.transform, false);
			yield return new WaitForSeconds(waitTime);
			count--;
		}
		MySound.playSound(SOUND_CLIP.TONG, guiCountDown.transform, false);
		guiCountDown.GetComponent<GUIText>().fontSize = 0;
		InvokeRepeating("setFontScale", 0.0f, 0.01f);
		guiCountDown.text = "GO";
		yield return new WaitForSeconds(waitTime);
		guiCountDown.enabled = false;
		isReadyToGo = true;
		guiCountDown.gameObject.SetActive(false);
		// Difficulty comes from the saved level index, not from PatternManager's own LevelIndex.
		PatternManager.SharedInstance.setLevelDifficulty(PlayerPrefs.GetInt("LevelIndex"));
		MySound.playSound((isBikeActive) ? SOUND_CLIP.BIKE_DRIVE : SOUND_CLIP.CYCLE, myTransform, true);
		// The first charge arrives after 2 s, then one more every 2 s, or every 0.5 s with the
		// nitro bonus.
		InvokeRepeating("updateNitro", 2f, (isBonusNitroFillRate == 1) ? 0.5f : 2f);
		isjumpFrontCameraEnable = true;
		setCurrentStateTo(BIKE_STATES.IDLE_TO_SITTING_IDLE);
	}

	void FixedUpdate()
	{	
		// Placed before the early return, so the camera target tracks the bike's z even during the
		// intro camera.
		CameraTarget.position = new Vector3(CameraTarget.position.x, CameraTarget.position.y, myTransform.position.z);
		if (_currentState == null || isPlayingCamera)
			return;

		if (isReadyToGo)
		{
			handleMovement();
			_currentState();
		}
	}

	public GUIText guiCountDown;
	public bool isReadyToGo;
	public float tempX;
	public float tempY;
	public float tempW;
	public float tempH;
	int playBrakesound;
	public int fontSize;
	public int distKm;

	Vector3 startPos;
	public float distTravelled;
	public Transform hitPos;
	bool isBlinking;
	public float distanceInKM;
	float calcMaxSpeedCounter;
	public bool isMissionComplete;
	public Transform Mychild;
	public LayerMask sphereCastLayer;
	RaycastHit hit;
	public Transform smokeTRail, NitroTrail;
	int maxNitroCount;
	string clipName;
	public bool isjumpFrontCameraEnable;
	bool isRampJump;
	void OnGUI()
	{
		if (GameManager.SharedInstance && GameStates.currentState == GAME_STATE.PAUSEMENU)
			return;
		gui.setGUIScale();

		if (isBikeActive)
		{
			// Brake is held by the on-screen button, by a touch inside the lower-left region, or
			// by the mouse in the editor, and only once the race has started.
			if ((gui.RepeatButton(4, 553, 123, 86, IMAGE_TYPE.BTN_BREAK_NORMAL, IMAGE_TYPE.BTN_BREAK_ACTIVE, string.Empty) || gui.Contains_POS(0, 487, 200, 150) || (Application.isEditor && Input.GetMouseButton(0))) && isReadyToGo)
			{
				isBreakApply = true;
			}
			else
			{
				isBreakApply = false;
				// Cleared on release so that the next brake press can play its sound again.
				playBrakesound = 0;
			}
		}
		else
		{
			if ((gui.RepeatButton(12, 528, 115, 108, IMAGE_TYPE.BTN_CYCLE_BREAK_NORMAL, IMAGE_TYPE.BTN_CYCLE_BREAK_ACTIVE, string.Empty) || gui.Contains_POS(0, 487, 200, 150) || (Application.isEditor && Input.GetMouseButton(0))) && isReadyToGo)
			{
				isBreakApply = true;
			}
			else
			{
				isBreakApply = false;
				playBrakesound = 0;
			}
		}

		// The brake sound plays once per press, and only after speed has fallen more than 10 below
		// max. With max 80, that means below 70.
		if ((bikeSpeed < (maxBikeSpeed - 10)) && playBrakesound == 0 && isBreakApply)
		{
			playBrakesound = 1;
			MySound.playSound((isBikeActive) ? SOUND_CLIP.BIKE_BRAKE : SOUND_CLIP.CYCLE_BRAKE, CameraTarget, false);
		}
		else if ((bikeSpeed > (maxBikeSpeed - 10)) && playBrakesound == 1 && !isBreakApply)
		{
			playBrakesound = 0;
		}

		gui.DrawTexture(852, 532, 101, 101, IMAGE_TYPE.BTN_NITRO_NORMAL);

		if (!isNitroActivated)
		{
			// The button image is taken nitroCount entries after BTN_NITRO_NORMAL. A press needs
			// at least one charge.
			if ((gui.Button(852, 532, 101, 101, IMAGE_TYPE.BTN_NITRO_NORMAL + nitroCount, IMAGE_TYPE.BTN_NITRO_NORMAL + nitroCount) || (Application.isEditor && Input.GetKeyDown(KeyCode.N))) && nitroCount > 0)
			{
				// Refilling stops while nitro is in use. Each charge gives 1.2 s of nitro.
				CancelInvoke("updateNitro");
				isNitroActivated = true;
				if (isBikeActive)
				{
					smokeTRail.gameObject.SetActive(false);
					NitroTrail.gameObject.SetActive(true);
				}
				InvokeRepeating("updateNitroUse", 1.2f, 1.2f);
			}
		}


		// A finish (GameSatus 1) wins only when the mission is also complete. This check repeats
		// every GUI call, and isCallOnce inside GameWin and GameLose stops a second payout.
		if (GameSatus == 1 && isMissionComplete)
		{
			GameWin();
		}
		else if (GameSatus == -1)
		{
			GameLose();
		}

		if (!PatternManager.SharedInstance.isPlayInCutSceneMode)
		{
			gui.DrawTexture(0, 0, 960, 62, IMAGE_TYPE.BIKE_HUD_BG);
			gui.DrawTexture(1, 2, 151, 54, IMAGE_TYPE.TIMER_BG);
			// Before the clock starts, the label shows the level's time from an array indexed by
			// LevelIndex - 1, so LevelIndex must be at least 1.
			gui.Label(52.7f, 9.37f, 400, 100, (!TimerScript.SharedInstance.isTimeclockStarted) ? "" + CameraAnimation.SharedInstance.timeTravel[PatternManager.SharedInstance.LevelIndex - 1] : "" + TimerScript.SharedInstance.timeLabel, 30, Color.yellow);
			gui.DrawTexture(157f, 27.3f, 230, 29, IMAGE_TYPE.HEALTH_BG);
			if (isBikeActive)
			{
				gui.DrawTexture(156.82f, 2, 64, 64, IMAGE_TYPE.BIKE_ICON);
			}
			else
			{
				gui.DrawTexture(149.38f, 2.5f, 71, 63, IMAGE_TYPE.CYCLE_ICON);
			}
			// The clip group width scales with health as a share of maxHealth over 150 units. For
			// example, health 60 of 100 gives a bar 90 units wide.
			gui.BeginGroup(224.5f, 32.26f, 150 * health / maxHealth, 14, string.Empty);
			gui.DrawTexture(0, 0, 150, 14, IMAGE_TYPE.HEALTH);
			gui.EndGroup();
			gui.DrawTexture(839.5f, 63.5f, 118, 31, IMAGE_TYPE.COINS);

			gui.Label(871.55f, 52.4f, 100, 50, "" + rewardCoinsCollected, 30, Color.yellow, TextAnchor.MiddleCenter);
			switch (Application.loadedLevelName)
			{
				case "BIKE_ENDLESS":
					{
						gui.DrawTexture(557.88f, 6.66f, 200, 47.84f, IMAGE_TYPE.TEX_MAXKM_BG);
						gui.Label(576.9f, 4.4f, 164.6f, 49.52f, distanceInKM.ToString("0.00") + " KM", 35, 2, Color.yellow, TextAnchor.MiddleCenter);
						gui.DrawTexture(740.95f, 6.66f, 160, 47.84f, IMAGE_TYPE.TEX_SPEED_BG);
						// Maps the real speed onto the display scale. With bike speed level 2 (max
						// 85, shown 140), a speed of 42.5 displays as 70, and nitro can push the
						// figure above 140.
						showBikeSpeed = (bikeSpeed / maxBikeSpeed) * showMaxBikeSpeed;
						gui.Label(742.38f, 4.5f, 200, 50, showBikeSpeed.ToString("0"), 35, 2, (bikeSpeed > (maxBikeSpeed - 1)) ? Color.red : Color.white, TextAnchor.MiddleCenter);
						// A y of -100 places the MAX badge off-screen whenever speed is not within
						// 1 of max.
						gui.DrawTexture(860.9f, (bikeSpeed > (maxBikeSpeed - 1)) ? 37.5f : -100, 29, 13, IMAGE_TYPE.TEX_MAX);
					}
					break;

				default:
					distTravelled = Mathf.Clamp01(distTravelled);
					gui.DrawTexture(579f, 32.67f, 291, 14, IMAGE_TYPE.DIST_TRAVELLED_BG);
					gui.BeginGroup(582.0f, 35.67f, 279 * distTravelled, 4, string.Empty);
					gui.DrawTexture(0, 0, 279, 4, IMAGE_TYPE.DIST_TRAVELLED);
					gui.EndGroup();
					// The marker follows progress. At distTravelled 0.5 it is drawn at x = 564 +
					// 139.5 = 703.5.
					gui.DrawTexture(564 + (279 * distTravelled), 2.3199978f, 56, 39, (isBikeActive) ? IMAGE_TYPE.DISTANCE_BIKE : IMAGE_TYPE.DISTANCE_CYCLE);
					gui.DrawTexture(5, 65, 128, 31, IMAGE_TYPE.TEX_KM_BG);
					// The target distance shown is 5 km per lap.
					gui.Label(-37f, 55, 200, 50, distanceInKM.ToString("0.0") + "/" + (PatternManager.SharedInstance.totalLaps * 5).ToString("0.0") + " KM", 18, 2, Color.yellow, TextAnchor.MiddleCenter);
					gui.DrawTexture(734, 65, 116, 31, IMAGE_TYPE.TEX_SPEED_BG);
					showBikeSpeed = (bikeSpeed / maxBikeSpeed) * showMaxBikeSpeed;
					gui.Label(755f, 55, 100, 50, showBikeSpeed.ToString("0"), 26, 2, (bikeSpeed > (maxBikeSpeed - 1)) ? Color.red : Color.white, TextAnchor.MiddleCenter);
					gui.DrawTexture(815, (bikeSpeed > (maxBikeSpeed - 1)) ? 90 : -100, 29, 13, IMAGE_TYPE.TEX_MAX);

		
					// Level 4 shows the close-overtake count, and level 5 shows the distance
					// driven near top speed out of 10.
					switch (PatternManager.SharedInstance.LevelIndex)
					{
						case 4:
							gui.DrawTexture(121, 65, 249, 31, IMAGE_TYPE.TEX_OVERTAKE_BG);
							gui.Label(158, 62, 500, 50, "Close Overtake : " + OvertakePoints.ToString("0"), 22, 2, Color.yellow, TextAnchor.UpperLeft);
							break;

						case 5:
							gui.DrawTexture(589, 65, 157, 31, IMAGE_TYPE.TEX_MAXKM_BG);
							gui.Label(415f, 55, 500, 50, calcMaxSpeedCounter.ToString("0.0") + "/10.0 KM", 22, 2, isMissionComplete ? Color.green : new Color(0.78f, 0.87f, 0f, 1f), TextAnchor.MiddleCenter);
							gui.DrawTexture(645f, (bikeSpeed > maxBikeSpeed - 2) ? 91 : -50, 84, 14, IMAGE_TYPE.TEX_MAX_SPEED_DIST);
							break;
					}
					break;
			}
		}
	}

	

	void OnDestroy()
	{
		if (PostURL.SharedInstance)
			PostURL.SharedInstance.TrackSession();
	}

	/// <summary>
	/// Launch ramp: speed starts at 0 with slow acceleration and no steering. Steering returns
	/// after 0.4 s, and after another 0.8 s acceleration becomes 0.5, which replaces any value the
	/// upgrade methods set.
	/// </summary>
	public IEnumerator SpeedWait()
	{
		AcclereometerSpeed = 0;
		bikeSpeed = 0;
		accelerationValue = 0.1f;
		yield return new WaitForSeconds(0.4f);
		AcclereometerSpeed = 1650;
		yield return new WaitForSeconds(0.8f);
		accelerationValue = 0.5f;
	}

	Vector3 currentVelocity = new Vector3(0f, 0f, 0f);
	Vector3 accelaration;
	void handleMovement()
	{
		// Tilt is read only while the race is running. Afterwards the stored tilt eases toward
		// zero at a rate of 10 per second.
		if (GameSatus == 0)
		{
			accelaration.x = Input.acceleration.x;
		}
		else
		{
			accelaration.x = Mathf.Lerp(accelaration.x, 0, Time.deltaTime * 10);
		}

		directionVector = myTransform.forward;
		// Braking, and any state after the race ends, eases speed toward brakeSpeed. Each step
		// closes deltaTime × 1.5 of the gap, which is 3% at a 0.02 s step.
		if (isBreakApply || GameSatus != 0)	
		{
			bikeSpeed = Mathf.Lerp(bikeSpeed, brakeSpeed, Time.deltaTime * 1.5f);
			
			if (backlight)
			{
				backlight.enabled = true;
			}
		}
		else
		{
			// Eases toward max plus nitro boost. With max 80 and nitroSpeed 80 the target is 160,
			// so only nitro can take speed past max + 10 and switch the trails below.
			bikeSpeed = Mathf.Lerp(bikeSpeed, maxBikeSpeed + ((isNitroActivated) ? nitroSpeed : 0), Time.deltaTime * accelerationValue);
			
			if (backlight)
			{
				backlight.enabled = false;
			}
			if (isBikeActive)
			{
				if ((bikeSpeed > (maxBikeSpeed + 10)))
				{
					NitroTrail.gameObject.SetActive(true);
					smokeTRail.gameObject.SetActive(false);
				}
				else
				{
					smokeTRail.gameObject.SetActive(true);
					NitroTrail.gameObject.SetActive(false);
				}
			}
		}
		// Only z is overwritten. x and y keep the forward vector's components, so a yawed bike
		// drifts sideways as it moves.
		directionVector.z = Time.deltaTime * bikeSpeed;
		if (Mathf.Abs(accelaration.x) <= accelerationDeadZone)
		{
			// Yaw follows tilt and roll goes the opposite way with 250 extra gain. The tiny smooth
			// time makes SmoothDamp reach its target almost at once.
			myTransform.eulerAngles = Vector3.SmoothDamp(myTransform.eulerAngles, new Vector3(0, accelaration.x * Time.deltaTime * AcclereometerSpeed, -accelaration.x * Time.deltaTime * (AcclereometerSpeed + 250)), ref currentVelocity, Time.smoothDeltaTime * 0.001f);
		}
		
		// Keeps the bike within x -8..8 and at ground height before the controller moves it.
		myTransform.position = new Vector3(Mathf.Clamp(myTransform.position.x, -8, 8), 0, myTransform.position.z);		

		bikeCharacterController.Move(directionVector);
		// Probes 1.2 units ahead with the controller's radius. It is skipped during a jump and
		// during the 1.7 s hit window that waitHit ends.
		if (!isHitToObstacle && currentState != BIKE_STATES.JUMP && Physics.SphereCast(myTransform.position, bikeCharacterController.radius, transform.forward, out hit, 1.2f, sphereCastLayer))
		{
			isHitToObstacle = true;
			setHealthBy((isBikeActive) ? 10 : 10);
			StartCoroutine(waitHit());

				
			// A cone with a rigidbody is knocked away along the hit normal. Anything else the cast
			// hits is expected to carry a CarScript.
			if (hit.rigidbody && hit.transform.name.Contains("cone"))
			{
				hit.rigidbody.AddForceAtPosition(-hit.normal * 70, hit.point);
			}
			else
			{
				hit.transform.GetComponent<CarScript>().startBlinking();
			}

			Instantiate(bikeHitEffect, hitPos.position, Quaternion.identity);
			startBlinking();
			MySound.playSound((isBikeActive) ? SOUND_CLIP.BIKE_HIT : SOUND_CLIP.CYCLE_HIT, CameraTarget, false);
			// Any hit halves the speed to max / 2.
			bikeSpeed = maxBikeSpeed / 2;
		}
		// Progress is the fraction of the whole race, for example 4674 units into a 2-lap race
		// gives about 0.5.
		distTravelled = Vector3.Distance(startPos, myTransform.position) / (oneLapDistance * PatternManager.SharedInstance.totalLaps);

		// Pitch is 1 at max speed and rises above 1 under nitro.
		audio.pitch = bikeSpeed / maxBikeSpeed;
		distanceInKM = transform.position.z / 1000f;
		// Fires one marker per whole kilometre. The hundredths test only matches while z is within
		// the first 10 units past a kilometre, for example z 2003 gives 200 % 100 == 0, so one
		// step must land in that span.
		if ((int)(distanceInKM * 100) % 100 == 0 && distKm < (int)distanceInKM)
		{
			distKm++;
			Instantiate(currentKms);
		}

		if (bikeSpeed > maxBikeSpeed - 2)
		{
			// Adds 0.001 per step near top speed, so reaching 10 takes over 10000 steps, about 200
			// s at a 0.02 s fixed step.
			calcMaxSpeedCounter += 0.001f;
			if (calcMaxSpeedCounter > 10)
			{
				isMissionComplete = true;
			}
		}
	}

	/// <summary>
	/// Flickers the child object every 0.02 s until waitTime has passed, leaves it visible, then
	/// restarts the drive loop sound.
	/// </summary>
	IEnumerator Blink(float waitTime)
	{
		isBlinking = true;
		float endTime = Time.time + waitTime;
		
		while (Time.time < endTime)
		{
			Mychild.gameObject.SetActive(false);
			
			yield return new WaitForSeconds(0.02f);
			
			Mychild.gameObject.SetActive(true);
						
			yield return new WaitForSeconds(0.02f);
		}
		
		isBlinking = false;
			
		MySound.playSound((isBikeActive) ? SOUND_CLIP.BIKE_DRIVE : SOUND_CLIP.CYCLE, myTransform, true);
	}

	public void startBlinking()
	{
		StartCoroutine(Blink(1.2f));
	}

	/// <summary>
	/// Ends the invulnerability window 1.7 s after a hit, which re-enables the sphere-cast and
	/// trigger damage.
	/// </summary>
	IEnumerator waitHit()
	{
		yield return new WaitForSeconds(1.7f);
		isHitToObstacle = false;
	}

	/// <summary>
	/// Refill tick. It adds one charge, capped at maxNitroCount, and on the first charge it swaps
	/// the nitro sound back to the drive sound.
	/// </summary>
	void updateNitro()
	{
		nitroCount++;
		if (nitroCount >= maxNitroCount)
		{
			nitroCount = maxNitroCount;
		}
		if (nitroCount == 1)
		{
			MySound.StopSound(SOUND_CLIP.NITRO, transform);
			MySound.playSound((isBikeActive) ? SOUND_CLIP.BIKE_DRIVE : SOUND_CLIP.CYCLE, myTransform, true);
		}
	}

	/// <summary>
	/// Spends one charge per 1.2 s tick, so 3 charges last 3.6 s. At zero it ends nitro, restores
	/// the smoke trail and restarts refilling after 3 s.
	/// </summary>
	void updateNitroUse()
	{

		nitroCount--;
		if (nitroCount <= 0)
		{
			nitroCount = 0;
			isNitroActivated = false;
			if (isBikeActive)
			{
				smokeTRail.gameObject.SetActive(true);
				NitroTrail.gameObject.SetActive(false);	
			}
			
			CancelInvoke("updateNitroUse");
			InvokeRepeating("updateNitro", 3f, (isBonusNitroFillRate == 1) ? 0.5f : 2);
		}
	}
	public int totalCoinsCollected;

	/// <summary>
	/// 0 while racing, 1 after crossing the finish line, -1 when health runs out.
	/// </summary>
	public int GameSatus;
	/// <summary>
	/// Set by the first GameWin or GameLose so that rewards and prefs are written only once.
	/// </summary>
	bool isCallOnce;
	public int rewardTimeBonus, rewardCoinsCollected, rewardTotatReward, rewardStars, rewardConsolation;
	void OnTriggerEnter(Collider other)
	{
		switch (other.tag)
		{
			case "patternCollider":
				{
					PatternManager.SharedInstance.setNextPattern();
				}
				break;
			case "patternOffCollider":
				break;
			case "roadpatch":
				{
					// Road patches cause a skid unless the bike is jumping or using nitro.
					if (currentState != BIKE_STATES.JUMP && !isNitroActivated)
					{

						setCurrentStateTo(BIKE_STATES.SKID);
					}
				}
				break;
			case "finishedLine":
				{
					// In cutscene mode the finish line loads Level1 instead of ending the race.
					if (PatternManager.SharedInstance.isPlayInCutSceneMode)
					{
						StartCoroutine(GameManager.SharedInstance.LoadInGame("Level1", 0.1f, true));
						GameManager.SharedInstance.currentState = GameManager.SharedInstance.nextCurrentState;
						GameManager.SharedInstance.loadLevelNum = 0;
					}
					else
					{
						GameSatus = 1;
						TimerScript.SharedInstance.stopClock();
						setCurrentStateTo(BIKE_STATES.WIN_ACTION);
					}
				}
				break;
			case "powerShield":
				{
					MySound.playSound(SOUND_CLIP.POWER_UP_COLLECT, other.transform, false);
					AddHealth(10);
					// Power-ups are moved to x 1000, outside the -8..8 lanes, rather than
					// destroyed.
					other.transform.position = new Vector3(1000, other.transform.position.y, other.transform.position.z);
				}
				break;
			case "powerTime":
				{
					MySound.playSound(SOUND_CLIP.POWER_UP_COLLECT, other.transform, false);
					// Adds 5 s for the bike and 15 s for the cycle.
					TimerScript.SharedInstance.addTimeSec((isBikeActive) ? 5 : 15);
					other.transform.position = new Vector3(1000, other.transform.position.y, other.transform.position.z);
				}
				break;
			case "ramp":
				{
					// A ramp launches only without brake and within 25 of max speed, for example
					// above 55 with max 80.
					if (!isBreakApply && bikeSpeed > (SharedInstance.maxBikeSpeed - 25))
					{
						setCurrentStateTo(BIKE_STATES.JUMP);
					}
				}
				break;
			case "rampNear":
				{
					// Jumps whenever a jump is not already in progress and sets speed to 35.
					if ((currentState != BIKE_STATES.JUMP || (isHitToObstacle && currentState != BIKE_STATES.JUMP)))
					{
						setCurrentStateTo(BIKE_STATES.JUMP);
						bikeSpeed = 35;
					}
				}
				break;

			case "obstacle":
				{					
					// The trigger path damages only for objects named with "cone", and it shares
					// the hit window with the sphere-cast.
					if (!isHitToObstacle && other.transform.name.Contains("cone"))
					{
						StartCoroutine(waitHit());
						Instantiate(bikeHitEffect, hitPos.position, Quaternion.identity);
						startBlinking();
						MySound.playSound(SOUND_CLIP.BIKE_HIT, CameraTarget, false);
						bikeSpeed = maxBikeSpeed/2;
						isHitToObstacle = true;
						setHealthBy((isBikeActive) ? 10 : 10);
					}
				}
				break;
			case "coins":
				{
					rewardCoinsCollected++;
					totalCoinsCollected++;
					// On level 3, collecting 100 coins completes the mission.
					if(rewardCoinsCollected >= 100 && PatternManager.SharedInstance.LevelIndex == 3)
					{
						isMissionComplete = true;
					}
				}
				break;
		}
	}

	void OnTriggerExit(Collider other)
	{
		if (PatternManager.SharedInstance.isPlayInCutSceneMode)
			return;

		// Spawns the points popup when leaving any listed overtake vehicle without being in the
		// hit window. OvertakePoints itself is not changed here.
		switch (other.gameObject.name)
		{
			case "overtake_Car_01":
				if (!isHitToObstacle)
					Instantiate(gainningPoints);
				break;
				
			case "overtake_Car_02":
				if (!isHitToObstacle)
					Instantiate(gainningPoints);
				break;
				
			case "overtake_Car_03":
				if (!isHitToObstacle)
					Instantiate(gainningPoints);
				break;
				
			case "overtake_Car_04":
				if (!isHitToObstacle)
					Instantiate(gainningPoints);
				break;
				
			case "overtake_Car_05":
				if (!isHitToObstacle)
					Instantiate(gainningPoints);
				break;
				
			case "overtake_Car_06":
				if (!isHitToObstacle)
					Instantiate(gainningPoints);
				break;
				
			case "overtake_Container_02":
				if (!isHitToObstacle)
					Instantiate(gainningPoints);
				break;
		}
	}

	/// <summary>
	/// Waits for the win animation to finish, then stops the bike and pays out once.
	/// </summary>
	void GameWin()
	{
		if (animaitonChild.isPlaying)
			return;

		bikeSpeed = 0;

		if (!isCallOnce)
		{
			calculateRewards(true);		

			MySound.SharedInstance.PauseSound();

			// Level unlock progress stops rising at 7.
			if (PlayerPrefs.GetInt("levelUnlock") < 7)
			{
				PlayerPrefs.SetInt("levelUnlock", PlayerPrefs.GetInt("levelUnlock") + 1);

			}
			GameManager.SharedInstance.levelUnlock = PlayerPrefs.GetInt("levelUnlock");

			FlurryIntegration.SharedInstance.endTimedEventFlurry(Application.loadedLevelName);
				
			// Endless runs are banked inside calculateRewards instead.
			if(!PatternManager.SharedInstance.isEndLessMode)
			{
				GameManager.SharedInstance.totalGameCoins += rewardTotatReward;
				PlayerPrefs.SetInt("totalGameCoins", GameManager.SharedInstance.totalGameCoins);
			}

			LeanTweenManager.SharedInstance.setCurrentTween(LEANTWEEN_STATES.LEVELCLEARED_BIKE_POPUP);
			PopUpManager.SharedInstance.isLevelClearBike = true;
			isCallOnce = true;
		}
	}

	/// <summary>
	/// Stops the bike and, once, pays the consolation amount and opens the failure popup, or the
	/// chase-survival popup in endless mode.
	/// </summary>
	void GameLose()
	{
		bikeSpeed = 0;
		if (!isCallOnce)
		{
			calculateRewards(false);
			TimerScript.SharedInstance.stopClock();
			MySound.SharedInstance.PauseSound();

			FlurryIntegration.SharedInstance.endTimedEventFlurry(Application.loadedLevelName);

			if(!PatternManager.SharedInstance.isEndLessMode)
			{
				GameManager.SharedInstance.totalGameCoins += rewardConsolation;
				PlayerPrefs.SetInt("totalGameCoins", GameManager.SharedInstance.totalGameCoins);
				LeanTweenManager.SharedInstance.setCurrentTween(LEANTWEEN_STATES.LEVELFAILED_BIKE_POPUP);
				PopUpManager.SharedInstance.isLevelFailedBike = true;
			}
			else
			{
				LeanTweenManager.SharedInstance.setCurrentTween(LEANTWEEN_STATES.GAMEOVER_CHASE_SURVIVAL);
				PopUpManager.SharedInstance.isGameoverChaseSurvival = true;
			}
			isCallOnce = true;
		}
	}

	/// <summary>
	/// Stars depend on absolute health (at most 40 gives 1 star, at most 60 gives 2, otherwise 3),
	/// not on its share of maxHealth. Total = stars × 50 + clock seconds + coins + overtakes × 10.
	/// For example, 2 stars, 45 s, 30 coins and 3 overtakes give 205.
	/// </summary>
	void calculateRewards(bool isGameWin)
	{
		// The clock's minutes and seconds converted to whole seconds.
		rewardTimeBonus = TimerScript.SharedInstance.minutes * 60 + TimerScript.SharedInstance.seconds;
		TimerScript.SharedInstance.getTimeElapsedValue();
		if (isGameWin)
		{
			if (health <= 40f)
			{
				rewardStars = 1;
			}
			else if (health <= 60)
			{
				rewardStars = 2;
			}
			else
			{
				rewardStars = 3;
			}
			rewardConsolation = 0;
		}
		else
		{
			if(!PatternManager.SharedInstance.isEndLessMode)
			{
				// A failed non-endless race forfeits the coins it collected.
				rewardCoinsCollected = 0;
			}
			rewardStars = 0;
			// Consolation rises by 10 for each fifth of the race covered: 10, 20, 30, then 40 for
			// anything past 0.6.
			if (distTravelled <= 0.2f)
			{
				rewardConsolation = 10;
			}
			else if (distTravelled <= 0.4f)
			{
				rewardConsolation = 20;
			}
			else if(distTravelled <= 0.6f)
			{
				rewardConsolation = 30;
			}
			else if (distTravelled <= 0.8f)
			{
				rewardConsolation = 40;
			}
			else
			{
				rewardConsolation = 40;
			}
		}
		if(PatternManager.SharedInstance.isEndLessMode)
		{
			rewardStars = 0;
		}
		rewardTotatReward = rewardStars * 50 + rewardTimeBonus + rewardCoinsCollected + (OvertakePoints * 10);
		
		GameManager.SharedInstance.noOfStars = rewardStars;
		
		// Endless mode adds the total to saved coins here, and GameWin and GameLose skip their own
		// deposit.
		if(PatternManager.SharedInstance.isEndLessMode)
		{
			GameManager.SharedInstance.totalGameCoins = GameManager.SharedInstance.totalGameCoins + rewardTotatReward;
			PlayerPrefs.SetInt("totalGameCoins",GameManager.SharedInstance.totalGameCoins);
		}
	}
	float showMaxBikeSpeed;
	float showBikeSpeed;

	/// <summary>
	/// With the less-damage bonus only 40% is taken, so 10 becomes 4. Health stops at 0, and only a
	/// running race is switched to the lose status.
	/// </summary>
	void setHealthBy(float value)
	{
		if (isBonusLessDamage == 1)
		{
			health -= (value * 40f * 0.01f);
		}
		else
		{
			health -= value;
		}
		if (health <= 0)
		{
			health = 0;
			if (GameSatus == 0)
			{
				GameSatus = -1;
			}
		}
	}

	/// <summary>
	/// Heals and caps the result at maxHealth.
	/// </summary>
	void AddHealth(int value)
	{

		health += value;
		if (health >= maxHealth)
		{
			health = maxHealth;
		}
	}

	#region bike_state_handle
	/// <summary>
	/// Sets the enum and the delegate together and plays the matching clip. A clip runs at speed 1
	/// unless its case sets another speed. Entering SKID also costs 5 health, opens the hit window
	/// and halves the speed.
	/// </summary>
	public void setCurrentStateTo(BIKE_STATES state)
	{
		currentState = state;
		float speed = 1f;
		switch (currentState)
		{
			case BIKE_STATES.IDLE_WITH_LEG_DOWN:
				clipName = "idleLegDown";
				_currentState = idleWithLegdown;
				break;
				
			case BIKE_STATES.IDLE_TO_SITTING_IDLE:
				clipName = "legIdleToSittingidle";
				_currentState = legIdleToSittingidle;
				break;
				
			case BIKE_STATES.IDLE:
				clipName = "idle";
				_currentState = idle;
				if (!isBikeActive)
					speed = 1.5f;
				MySound.playSound((isBikeActive) ? SOUND_CLIP.BIKE_DRIVE : SOUND_CLIP.CYCLE, myTransform, true);
					jumpCamera.gameObject.SetActive (false);
				break;
				
			case BIKE_STATES.SKID:
				clipName = "skid";
				_currentState = skid;
				speed = 1.3f;
				isHitToObstacle = true;
				StartCoroutine(waitHit());
				setHealthBy(5);
				bikeSpeed = maxBikeSpeed / 2;
				MySound.playSound((isBikeActive) ? SOUND_CLIP.SKID : SOUND_CLIP.SKID, CameraTarget, false);
				break;
				
			case BIKE_STATES.JUMP:
				clipName = "jump";
				_currentState = jump;
				speed = 1.8f;
				break;
				
			case BIKE_STATES.WIN_ACTION:
				clipName = "winAction";
				_currentState = winAction;
				speed = 1.2f;
				break;
		}
		// The clip is looked up by name, so each state's clip must exist on animaitonChild.
		animaitonChild[clipName].speed = speed;
		animaitonChild.Play(clipName);
	}

	void idleWithLegdown()
	{
	}

	/// <summary>
	/// Switches to IDLE once the sit-down clip has finished.
	/// </summary>
	void legIdleToSittingidle()
	{
		if (!animaitonChild.isPlaying)
		{
			setCurrentStateTo(BIKE_STATES.IDLE);
		}
	}
	
	/// <summary>
	/// The cycle's pedalling clip speed follows speed: half of max gives 1 and max gives 2. The
	/// clip is replayed if it stops.
	/// </summary>
	void idle()
	{
		if (!isBikeActive)
		{
			animaitonChild["idle"].speed = (bikeSpeed / maxBikeSpeed) * 2;
			
			if (!animaitonChild.isPlaying)
				animaitonChild.Play("idle");
		}
	}
	
	void skid()
	{
		if (!animaitonChild.isPlaying)
		{
			setCurrentStateTo(BIKE_STATES.IDLE);
		}
	}

	void jump()
	{
		// The jump camera turns on once per jump, at 29.5% of the clip for the bike or 41% for the
		// cycle. Entering IDLE turns it off.
		if (animaitonChild["jump"].normalizedTime >= ((isBikeActive) ? 0.295f : 0.41f) && isjumpFrontCameraEnable && !isRampJump)
		{
			isRampJump = true;
			jumpCamera.gameObject.SetActive(true);
		}
		if (!animaitonChild.isPlaying)
		{
			Time.timeScale = 1f;
			// Range(0, 100) returns 0..99, so the next jump gets the front camera with a 5%
			// chance.
			isjumpFrontCameraEnable = (UnityEngine.Random.Range(0, 100) >= 95 ? true : false);
			isRampJump = false;
			setCurrentStateTo(BIKE_STATES.IDLE);
		}
	}

	/// <summary>
	/// Holds the bike at the end of the win clip, and GameWin waits on this clip finishing.
	/// </summary>
	void winAction()
	{
		if (!animaitonChild.isPlaying)
		{
			animaitonChild.Stop();
		}
	}
	#endregion


	/// <summary>
	/// Upgrade levels not listed leave the current field values in place. The nitro level is also
	/// the charge cap, so level 4 allows 4 charges.
	/// </summary>
	public void UpgradeBike()
	{
		switch (PlayerPrefs.GetInt("upgradeBike_nitroSpeed"))
		{
			case 3:
				nitroSpeed = 65;
				break;
			case 4:
				nitroSpeed = 80;
				break;
			case 5:
				nitroSpeed = 90;
				break;
		}

		maxNitroCount = PlayerPrefs.GetInt("upgradeBike_nitroSpeed");

		switch (PlayerPrefs.GetInt("upgradeBike_maxBikeSpeed"))
		{
			case 1:
				maxBikeSpeed = 80;
				showMaxBikeSpeed = 120;
				break;
			case 2:
				maxBikeSpeed = 85;
				showMaxBikeSpeed = 140;
				break;
			case 3:
				maxBikeSpeed = 90;
				showMaxBikeSpeed = 160;
				break;
			default:
				maxBikeSpeed = 80;
				showMaxBikeSpeed = 120;
				break;
		}

		switch (PlayerPrefs.GetInt("upgradeBike_maxHealth"))
		{
			case 1:
				maxHealth = 100;
				break;
			case 2:
				maxHealth = 125;
				break;
			case 3:
				maxHealth = 150;
				break;
		}
		switch (PlayerPrefs.GetInt("upgradeBike_accelerationValue"))
		{
			case 3:
				accelerationValue = 1.2f;
				break;
			case 4:
				accelerationValue = 1.5f;
				break;
			case 5:
				accelerationValue = 2;
				break;
		}
	}

	/// <summary>
	/// The cycle's charge cap is its nitro level, so level 0 gives no nitro charges.
	/// </summary>
	public void UpgradeCycle()
	{
		maxNitroCount = PlayerPrefs.GetInt("upgradeCycle_nitroSpeed");

		switch (PlayerPrefs.GetInt("upgradeCycle_nitroSpeed"))
		{
			case 1:
				nitroSpeed = 60;
				break;
			case 2:
				nitroSpeed = 70;
				break;
		}


		switch (PlayerPrefs.GetInt("upgradeCycle_maxBikeSpeed"))
		{
			case 1:
				maxBikeSpeed = 70;
				showMaxBikeSpeed = 70;
				break;
			case 2:
				maxBikeSpeed = 75;
				showMaxBikeSpeed = 75;
				break;
			case 3:
				maxBikeSpeed = 80;
				showMaxBikeSpeed = 80;
				break;
		}

		switch (PlayerPrefs.GetInt("upgradeCycle_maxHealth"))
		{
			case 1:
				maxHealth = 100;
				break;
			case 2:
				maxHealth = 125;
				break;
			case 3:
				maxHealth = 150;
				break;
		}
		
		switch (PlayerPrefs.GetInt("upgradeCycle_accelerationValue"))
		{
			case 1:
				accelerationValue = 0.3f;
				break;
			case 2:
				accelerationValue = 0.5f;
				break;
			case 3:
				accelerationValue = 1f;
				break;
		}
	}
}
