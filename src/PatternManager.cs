/*
 * Spawns traffic, road obstacles, power-ups and coin sets ahead of the rider across three lanes,
 * and chains track segments to count laps. Start maps the scene to a level index and mode flags,
 * then initCars builds fixed pools parked off the road and starts repeating calls to
 * generatePattern, generatePowerUps and createCoinsSet. Each generator waits until a lane's z is
 * far enough past its own last spawn point, then rolls a random number to choose what to place.
 * The create methods move the next pooled instance, round-robin, to that lane's x and z.
 * setLevelDifficulty supplies the spacing, lap and coin limits and starts the timer, while
 * setNextPattern places segments end to end.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PatternManager : MonoBehaviour {
	/// <summary>
	/// Track segments in play order; setNextPattern walks through them and wraps to index 0 to
	/// count a lap.
	/// </summary>
	public PatternScript[] Patterns;
	/// <summary>
	/// Three lane markers, indexed 0 to 2 everywhere; spawns copy a lane's x and z, and a lane's z
	/// progress gates every generator.
	/// </summary>
	public Transform[] Lanes;

	public Transform Obstacle_Skidpatch1;
	public Transform Obstacle_Skidpatch2;
	public Transform Obstacle_Skidpatch3;
	public Transform Ramp;
	public Transform cone_3V ;
	public Transform cone_3H;
	public Transform powerShield ;
	public Transform powerTimer;
	public Transform coinsSet;
	public Transform finishedLine;


	public int LevelIndex;
	public bool isEndLessMode;
	public bool isPlayInCutSceneMode;

	/// <summary>
	/// Start sets this to 0, so this initial value never reaches play.
	/// </summary>
	public int currentPatternId = 1;
	public int previousPatternId;

	/// <summary>
	/// Incremented by setNextPattern on each wrap of the pattern list; reaching totalLaps shows the
	/// finish line outside endless mode.
	/// </summary>
	public int LapCount;
	public int totalLaps;

	public Transform Taxi;
	public Transform Bus ;
	public Transform Container ;
	public Transform MUV_Truck;
	public Transform Van ;
	public Transform car_05;
	public Transform car_06 ;
	
	/// <summary>
	/// Last spawn position for each generator; a lane's z must exceed it by the matching
	/// next...Dist before another spawn. previousCarPos is shared by generateCars and
	/// generatePattern.
	/// </summary>
	private Vector3 previousCarPos = Vector3.zero;
	private Vector3 previousObstaclePos = Vector3.zero;
	private Vector3 previousPowerPos = Vector3.zero;
	
	/// <summary>
	/// Defaults only; setLevelDifficulty replaces all three per level.
	/// </summary>
	public int nextCarsDist = 50;
	public int nextObstacleDist = 50;
	public int nextPowerDist = 50;
	
	/// <summary>
	/// Pools filled by initCars. Objects are moved rather than instantiated, so at most the pool
	/// size of each kind is placed, and each new placement reuses the oldest slot.
	/// </summary>
	public Transform[] _Taxi; 
	public Transform[] _Bus; 
	public Transform[] _Container; 
	public Transform[] _MUV_Truck; 
	public Transform[] _Van; 
	public Transform[] _car_05; 
	public Transform[] _car_06; 
	public Transform[] _skidPatch1; 
	public Transform[] _skidPatch2; 
	public Transform[] _skidPatch3; 
	public Transform[] shieldPower;
	public Transform[] timePower;
	public Transform[] _ramp; 
	public Transform[] _cone;


	/// <summary>
	/// Cars are placed only while totalcarsVisible is below maxCarsToVisible; this class reads both
	/// values but never changes them.
	/// </summary>
	public int totalcarsVisible;
	public int maxCarsToVisible;
	
	/// <summary>
	/// Bags for getDiffrentRandomNumber and getDiffrentlaneIndex, each holding the values not yet
	/// drawn in the current round.
	/// </summary>
	ArrayList AvailabelCar = new ArrayList();
	ArrayList laneIndex = new ArrayList();

	#region Singleton
	/// <summary>
	/// Found lazily with FindObjectOfType on first access and then cached; it stays null if no
	/// PatternManager is in the scene.
	/// </summary>
	public static PatternManager SharedInstance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(PatternManager)) as PatternManager;
			}
			return _instance;
		}
	}
	
	private static PatternManager _instance = null;
	#endregion


	void Start () {

		// Cleared before the switch, so a scene not listed leaves both modes off and LevelIndex
		// unchanged.
		isEndLessMode = false;
		isPlayInCutSceneMode = false;

		currentPatternId = 0;
		previousPatternId = 0;

		// Maps the scene name to a level index from 1 to 7 and saves it in PlayerPrefs. This must
		// run before initCars, which reads both mode flags.
		switch (Application.loadedLevelName) {
		case "BIKE1":
			PlayerPrefs.SetInt("LevelIndex",1);
			LevelIndex = 1;
			break;
			
		case "BIKE2":
			PlayerPrefs.SetInt("LevelIndex",2);
			LevelIndex = 2;
			break;
			
		case "BIKE3":
			PlayerPrefs.SetInt("LevelIndex",3);
			LevelIndex = 3;
			break;

		case "BIKE4":
			PlayerPrefs.SetInt("LevelIndex",4);
			LevelIndex = 4;
			break;
			
		case "BIKE5":
			PlayerPrefs.SetInt("LevelIndex",5);
			LevelIndex = 5;
			break;
			
		case "BIKE_ENDLESS":
			PlayerPrefs.SetInt("LevelIndex",6);
			LevelIndex = 6;
			isEndLessMode = true;
			break;
			
		case "BIKE_CUTSCENE":
			PlayerPrefs.SetInt("LevelIndex",7);
			LevelIndex = 7;
			isPlayInCutSceneMode = true;
			break;


		default:
			break;
		}

		initCars ();
	}
	
	#region Set Next Difficlutly Level & Level Pattern
	/// <summary>
	/// Per-level tuning of laps, spawn spacing and coin sets per pattern. Levels 1 to 5 start a
	/// countdown with totalLaps as its minutes, e.g. level 2 gives 6 minutes; levels 6 and 7 start
	/// a count-up clock. isMissionComplete starts true for levels 1, 2, 6 and 7 and false for 3 to
	/// 5; on level 4, PointController sets it at 50 overtake points. Any other index changes
	/// nothing.
	/// </summary>
	public void setLevelDifficulty(int index)
	{
		switch (index) {
		case 1:
			totalLaps = 4;
			nextCarsDist = 60;
			nextObstacleDist = 70;
			nextPowerDist = 110;
			TimerScript.SharedInstance.startCountDown(totalLaps);
			nextCoinsDist = 30;
			coinsSetCount = 2;
			BikeController.SharedInstance.isMissionComplete = true;
			break;
			
		case 2:
			totalLaps = 6;
			nextCarsDist = 55;
			nextObstacleDist = 65;
			nextPowerDist = 120;
			TimerScript.SharedInstance.startCountDown(totalLaps);
			nextCoinsDist = 30;
			coinsSetCount = 3;
			BikeController.SharedInstance.isMissionComplete = true;
			break;

		case 3:
			totalLaps = 7;
			nextCarsDist = 50;
			nextObstacleDist = 60;
			nextPowerDist = 130;
			TimerScript.SharedInstance.startCountDown(totalLaps);
			nextCoinsDist = 30;
			coinsSetCount = 4;
			BikeController.SharedInstance.isMissionComplete = false;
			break;

		case 4:
			totalLaps = 7;
			nextCarsDist = 50;
			nextObstacleDist = 60;
			nextPowerDist = 130;
			TimerScript.SharedInstance.startCountDown(totalLaps);
			nextCoinsDist = 30;
			coinsSetCount = 4;
			BikeController.SharedInstance.isMissionComplete = false;
			break;

		case 5:
			totalLaps = 7;
			nextCarsDist = 50;
			nextObstacleDist = 60;
			nextPowerDist = 130;
			TimerScript.SharedInstance.startCountDown(totalLaps);
			nextCoinsDist = 30;
			coinsSetCount = 4;
			BikeController.SharedInstance.isMissionComplete = false;
			break;

		case 6:
			totalLaps = 1;
			nextCarsDist = 60;
			nextObstacleDist = 70;
			nextPowerDist = 130;
			TimerScript.SharedInstance.startClockTime();
			nextCoinsDist = 30;
			coinsSetCount = 2;
			BikeController.SharedInstance.isMissionComplete = true;
			break;

		case 7:
			totalLaps = 1;
			nextCarsDist = 60;
			nextObstacleDist = 60;
			nextPowerDist = 130;
			TimerScript.SharedInstance.startClockTime();
			nextCoinsDist = 30;
			coinsSetCount = 2;
			BikeController.SharedInstance.isMissionComplete = true;
			break;

		default:
			break;
		}
	}

	/// <summary>
	/// Places the next segment at the previous segment's head, so segments join end to end. With 3
	/// patterns and totalLaps 4, ids run 1, 2, then wrap to 0 with LapCount 1; on the fourth wrap
	/// the finish line turns on unless the mode is endless. The coin-set count restarts for the new
	/// segment.
	/// </summary>
	public void setNextPattern()
	{
		previousPatternId = currentPatternId;
		currentPatternId++;
		if (currentPatternId >= Patterns.Length) {
			currentPatternId = 0;
			LapCount++;
			if (LapCount >= totalLaps && !isEndLessMode)
			{
				finishedLine.gameObject.SetActive(true);				
			}
		}
		Patterns [currentPatternId].transform.position = Patterns[previousPatternId].head.position;
		Patterns [currentPatternId].gameObject.SetActive(true);

		coinsSetCreated = 0;
	}

	/// <summary>
	/// Turns off the segment two places behind the current one; when previousPatternId is 0 there
	/// is none, so nothing changes.
	/// </summary>
	public void setPreviousPatternOff()
	{
		if (previousPatternId - 1 >= 0)
			Patterns[previousPatternId - 1].gameObject.SetActive(false);
	}
	
	#endregion
	
	#region Init
	/// <summary>
	/// Builds every pool once. Each instance is parked at a random x from 1000 to 9999, off the
	/// lanes, until a create method moves it. Skid patch 3 gets one slot per ramp because
	/// createRamp places them as pairs by the same index.
	/// </summary>
	private void initCars()
	{
		_Taxi = new Transform[3];
		_Bus = new Transform[3];
		_Container = new Transform[3];
		_MUV_Truck = new Transform[3];
		_Van = new Transform[3];
		_car_05 = new Transform[3];
		_car_06 = new Transform[3];
		_skidPatch1 = new Transform[5];
		_skidPatch2 = new Transform[5];
		shieldPower = new Transform[3];
		timePower = new Transform[3];
		_ramp = new Transform[3];
		_skidPatch3 = new Transform[_ramp.Length];


		// All three lanes start open for coins; generatePattern rebuilds this list on every spawn.
		for (int i = 0; i < 3; i++)
		{
			coinLane.Add(i);
		}

		for(int i=0; i < _Taxi.Length; i++)
		{
			_Taxi[i] = Instantiate(Taxi) as Transform;  
			_Taxi[i].position = new Vector3(Random.Range(1000,10000), _Taxi[i].position.y, 0);    
		}
		
		for(int i=0; i < _Bus.Length; i++)
		{
			_Bus[i] = Instantiate(Bus) as Transform;  
			_Bus[i].position = new Vector3(Random.Range(1000, 10000), _Bus[i].position.y, 0);    
		}
		
		for(int i=0; i < _Container.Length; i++)
		{
			_Container[i] = Instantiate(Container) as Transform;  
			_Container[i].position = new Vector3(Random.Range(1000, 10000), _Container[i].position.y, 0); 
		}
		
		for(int i=0; i < _MUV_Truck.Length; i++)
		{
			_MUV_Truck[i] = Instantiate(MUV_Truck) as Transform;  
			_MUV_Truck[i].position = new Vector3(Random.Range(1000, 10000), _MUV_Truck[i].position.y, 0);    
		}
		
		for(int i=0; i < _Van.Length; i++)
		{
			_Van[i] = Instantiate(Van) as Transform;  
			_Van[i].position = new Vector3(Random.Range(1000, 10000), _Van[i].position.y, 0);    
		}
		
		for(int i=0; i < _car_05.Length; i++)
		{
			_car_05[i] = Instantiate(car_05) as Transform;  
			_car_05[i].position = new Vector3(Random.Range(1000, 10000), _car_05[i].position.y, 0);    
		}
		
		for(int i=0; i < _car_06.Length; i++)
		{
			_car_06[i] = Instantiate(car_06) as Transform;  
			_car_06[i].position = new Vector3(Random.Range(1000, 10000), _car_06[i].position.y, 0);    
		}
		
		for(int i=0; i < _skidPatch1.Length; i++)
		{
			_skidPatch1[i] = Instantiate(Obstacle_Skidpatch1) as Transform;  
			_skidPatch1[i].position = new Vector3(Random.Range(1000, 10000), _skidPatch1[i].position.y, 0);    
		}
		
		for(int i=0; i < _skidPatch2.Length; i++)
		{
			_skidPatch2[i] = Instantiate(Obstacle_Skidpatch2) as Transform;  
			_skidPatch2[i].position = new Vector3(Random.Range(1000, 10000), _skidPatch2[i].position.y, 0);    
		}
		
		for(int i=0; i < shieldPower.Length; i++)
		{
			shieldPower[i] = Instantiate(powerShield) as Transform;  
			shieldPower[i].position = new Vector3(Random.Range(1000, 10000), shieldPower[i].position.y, 0);    
		}

		// In endless mode no timer power-ups are built, and generatePowerUps never asks for one
		// there, so timePower keeps null entries.
		if (!isEndLessMode) {
			for (int i=0; i < timePower.Length; i++) {
				timePower [i] = Instantiate (powerTimer) as Transform;  
				timePower [i].position = new Vector3 (Random.Range (1000, 10000), timePower [i].position.y, 0);    
			}
		}

		for(int i =0; i < _ramp.Length; i ++)
		{
			_ramp[i] = Instantiate(Ramp) as Transform;  
			_ramp[i].position = new Vector3(Random.Range(1000, 10000), _ramp[i].position.y, 0);  

			_skidPatch3[i] = Instantiate (Obstacle_Skidpatch3) as Transform;  
			_skidPatch3[i].position = new Vector3(Random.Range(1000, 10000), _skidPatch3[i].position.y, 0);  

		}

		// Cutscene mode spawns only through generatePattern and calls it more often (every 0.15 s
		// instead of 0.2 s); power-ups and coins run only in normal play.
		if (!isPlayInCutSceneMode) {
			InvokeRepeating("generatePattern", 0, 0.2f);
			InvokeRepeating("generatePowerUps", 0, 6.2f);
			InvokeRepeating("createCoinsSet", 0, 3.1f);
		}
		else
		{
			InvokeRepeating("generatePattern", 0, 0.15f);			
		}
	}
	
	#endregion
	
	#region Generate Obstacles & Cars
	/// <summary>
	/// Draws without replacement and refills only when the bag is empty. With 1 to 7, every vehicle
	/// type appears once in each round of seven draws.
	/// </summary>
	private int getDiffrentRandomNumber(int min, int max)
	{
		if (AvailabelCar.Count <= 0) {
			for (int i = min; i <= max; i++)
				AvailabelCar.Add(i);
		}

		int number = (int)AvailabelCar [Random.Range (0, AvailabelCar.Count)];
		AvailabelCar.Remove (number);

		return number;
	}
	
	/// <summary>
	/// The same draw for lanes: with 0 to 2, each lane is used once per round of three, though the
	/// last lane of one round can match the first of the next.
	/// </summary>
	private int getDiffrentlaneIndex(int min, int max)
	{
		if (laneIndex.Count <= 0) {
	
			for (int i = min; i <= max; i++)
				laneIndex.Add(i);
		}

		int lane = (int)laneIndex [Random.Range (0, laneIndex.Count)];
		laneIndex.Remove (lane);

		return lane;
	}
	/// <summary>
	/// Alternate spawner that picks a lane at random on every call. Random.Range(0, 100) &gt; 80
	/// marks about 19 in 100 calls as obstacle calls. In the obstacle branch, a pending ramp forces
	/// index 100 and so a ramp; otherwise a roll of 0 to 39 gives skid patch 1 and 40 to 79 gives
	/// skid patch 2.
	/// </summary>
	public void generateCars()
	{
		// This local hides the LaneIndex field that generatePattern uses.
		int LaneIndex = Random.Range(0, 3);
		
		isgenerateObstacle = (Random.Range(0, 100) > 80) ? true : false ;
		
		if (Lanes[LaneIndex].position.z - previousCarPos.z >= nextCarsDist)
		{
			previousCarPos = Lanes[LaneIndex].position;
			
			if (totalcarsVisible < maxCarsToVisible && !isgenerateObstacle && !isRamp)
			{
				isRamp = (Random.Range(0, 100) > 95) ? true : false ;
				if (isRamp)
				{
					int index =  getDiffrentRandomNumber(1,7);
					switch(index)
					{
						case 1:
						createTaxi(Lanes[LaneIndex].position, LaneIndex);
						break;
					case 2:
						createBus(Lanes[LaneIndex].position, LaneIndex);
						break;
					
					case 3:
						createVan (Lanes[LaneIndex].position, LaneIndex);
						break;
						
					case 4:
						createCar05 (Lanes[LaneIndex].position, LaneIndex);
						break;
					
					case 5:
						createCar06 (Lanes[LaneIndex].position, LaneIndex);
						break;
						
					case 6:
						create_MUV_Truck (Lanes[LaneIndex].position, LaneIndex);
						break;
						
					case 7:
						createContainer(Lanes[LaneIndex].position, LaneIndex);
						break;
					}
				}
			}
			else if (isgenerateObstacle || isRamp)
			{
				int _index = isRamp ? 100 : Random.Range(0, 80);
				
				isRamp = false;
				if (_index < 40)
				{
					createSkidpatch_1(Lanes[LaneIndex].position, LaneIndex);
				}
				else if (_index < 80)
				{
					createSkidpatch_2(Lanes[LaneIndex].position, LaneIndex);
				}
				else 
				{
					createRamp(Lanes[LaneIndex].position, LaneIndex);
				}
			}
		}
	}

	/// <summary>
	/// isRamp carries over between generateCars calls and also stops generateObstacles from placing
	/// cones.
	/// </summary>
	bool isgenerateObstacle;
	bool isRamp;

	/// <summary>
	/// Lane of the last generatePattern spawn; the next call checks its z against previousCarPos
	/// before drawing a new lane.
	/// </summary>
	int LaneIndex = 0;
	/// <summary>
	/// Counts down once per car roll in generatePattern. A ramp needs it at 0 or below and resets
	/// it to 2, so at least two car rolls pass between ramps.
	/// </summary>
	int rampCount = 0;
	
	#region Get Posts Cars
	/// <summary>
	/// Next slot in each pool; every create method advances its own index and wraps it at the pool
	/// length.
	/// </summary>
	int shieldIndex =0;
	int timerIndex = 0;
	int taxiIndex = 0;
	int busIndex = 0;
	int containerIndex = 0;
	int muvTruckIndex = 0;
	int vanIndex = 0;
	int car5Index = 0;
	int car6Index = 0;
	int skidIndex_1 = 0;
	int skidIndex_2 = 0;
	int rampIndex = 0;
	int coneIndex = 0;
	#endregion
	/// <summary>
	/// Main spawner. It does nothing until the rider is ready, and outside endless mode it stops
	/// once distTravelled reaches 0.95.
	/// </summary>
	public void generatePattern()
	{
		if (!BikeController.SharedInstance.isReadyToGo)
			return;

		if (BikeController.SharedInstance.distTravelled >=0.95f && !isEndLessMode) {
			return;	
		}

		// Spawns only after the last-used lane has moved at least nextCarsDist past the previous
		// spawn. A roll of 0 to 99 then picks: 0 to 70 a car, 71 to 80 skid patch 2, 81 to 90 skid
		// patch 1, 91 to 95 cones, 96 to 99 a ramp if allowed, and a blocked ramp roll places
		// nothing. Cutscenes always take the car branch.
		if (Lanes[LaneIndex].position.z - previousCarPos.z >= nextCarsDist) {
			int _index = Random.Range (0, 100);
			LaneIndex = getDiffrentlaneIndex (0, 2);

			previousCarPos = Lanes [LaneIndex].position;
			
			// Coins may use only the two lanes without this spawn, e.g. a spawn in lane 1 leaves
			// lanes 0 and 2.
			coinLane.Clear ();
			
			for (int i = 0; i < 3; i++)
				coinLane.Add (i);
			
			coinLane.RemoveAt (LaneIndex);
			
			if (_index <= 70 || isPlayInCutSceneMode) {
				rampCount--;
				if (totalcarsVisible < maxCarsToVisible) {
					int index = getDiffrentRandomNumber (1, 7);
					
					switch (index) {
					case 1:
						createTaxi (Lanes [LaneIndex].position, LaneIndex);
						break;
					case 2:
						createBus (Lanes [LaneIndex].position, LaneIndex);
						break;
						
					case 3:
						createVan (Lanes [LaneIndex].position, LaneIndex);
						break;
						
					case 4:
						createCar05 (Lanes [LaneIndex].position, LaneIndex);
						break;
						
					case 5:
						createCar06 (Lanes [LaneIndex].position, LaneIndex);
						break;
						
					case 6:
						create_MUV_Truck (Lanes [LaneIndex].position, LaneIndex);
						break;
						
					case 7:
						createContainer (Lanes [LaneIndex].position, LaneIndex);
						break;
					}
				}
			} else if (_index <= 80) {
				createSkidpatch_2 (Lanes [LaneIndex].position, LaneIndex);
			} else if (_index <= 90) {
				createSkidpatch_1 (Lanes [LaneIndex].position, LaneIndex);
			} else if (_index <= 95) {
				createCone (Lanes [LaneIndex].position, LaneIndex);
			} else if (_index <= 100 && rampCount <= 0 && !isPlayInCutSceneMode) {
				rampCount = 2;
				createRamp (Lanes [LaneIndex].position, LaneIndex);
			}
		}
    }
	
	/// <summary>
	/// Cone-only spawner with its own spacing. When a random lane is nextObstacleDist past the last
	/// obstacle, rolls of 0 to 29 place cones unless a ramp is pending. It stops at distTravelled
	/// 0.95 in every mode.
	/// </summary>
	public void generateObstacles()
	{
		int LaneIndex = Random.Range(0, 3);
        int _index = Random.Range(0, 100);

		if (BikeController.SharedInstance.distTravelled >=0.95f) {
			return;
		}

		if (Lanes[LaneIndex].position.z - previousObstaclePos.z >= nextObstacleDist)
		{
			previousObstaclePos = Lanes[LaneIndex].position;
		
			if ( _index < 30 && !isRamp)
			{
				createCone(Lanes[LaneIndex].position, LaneIndex);
			}
		}
	}

	/// <summary>
	/// Runs every 6.2 s once distTravelled passes 0.1, and only when the spacing allows. In endless
	/// mode only rolls 0 to 4 give a shield. Otherwise 0 to 29 gives a shield, 30 to 59 a timer
	/// (e.g. 45 places a timer), and 60 or more gives nothing.
	/// </summary>
	public void generatePowerUps()
	{
        int LaneIndex = Random.Range(0, 3);
        int _index = Random.Range(0, 100);

		if (BikeController.SharedInstance.distTravelled >0.1f)
		{
			if (Lanes[LaneIndex].position.z - previousPowerPos.z >= nextPowerDist)
			{
				previousPowerPos = Lanes[LaneIndex].position;
				
				if (_index < (isEndLessMode ? 5 : 30))
				{
					createShieldPower(Lanes[LaneIndex].position, LaneIndex);
				}
				else if (_index < 60 && !isEndLessMode)
				{
					createTimePower(Lanes[LaneIndex].position, LaneIndex);
				}
			}
		}
        _index = 0;
	}
	#endregion
	
	#region functions of Obstacles & Cars
	/// <summary>
	/// Moves the next pooled shield to the lane's x and z while keeping the shield's own height.
	/// </summary>
	void createShieldPower(Vector3 position, int LaneIndex)
	{
		shieldPower[shieldIndex].position = new Vector3(position.x, shieldPower[shieldIndex].position.y, position.z); 

		shieldIndex++;
		
		if (shieldIndex >= shieldPower.Length)
		{
			shieldIndex = 0;
		}
		
	}
	
	void createTimePower(Vector3 position, int LaneIndex)
	{
		timePower[timerIndex].position = new Vector3(position.x, timePower[timerIndex].position.y, position.z); 

		timerIndex++;
		
		if (timerIndex >= timePower.Length)
		{
			timerIndex = 0;
		}	
	}
	
	/// <summary>
	/// Same round-robin as the other vehicle pools, and it also stores the lane on the car's
	/// CarScript. With three taxis, a fourth placement moves the first taxi again, wherever it is.
	/// </summary>
	void createTaxi(Vector3 position, int LaneIndex)
	{
		_Taxi[taxiIndex].position = new Vector3(position.x, _Taxi[taxiIndex].position.y, position.z); 
		_Taxi[taxiIndex].GetComponent<CarScript>().LaneIndex = LaneIndex;
		taxiIndex++;
		
		if (taxiIndex >= _Taxi.Length)
		{
			taxiIndex = 0;
		}
	}
	
	void createBus(Vector3 position, int LaneIndex)
	{
		_Bus[busIndex].position = new Vector3(position.x, _Bus[busIndex].position.y, position.z);
		_Bus[busIndex].GetComponent<CarScript>().LaneIndex = LaneIndex;
		busIndex++;
		
		if (busIndex >= _Bus.Length)
		{
			busIndex = 0;
		}
	}
	
	void createContainer(Vector3 position, int LaneIndex)
	{
		_Container[containerIndex].position = new Vector3(position.x, _Container[containerIndex].position.y, position.z);  
		_Container[containerIndex].GetComponent<CarScript>().LaneIndex = LaneIndex;
		containerIndex++;
		
		if (containerIndex >= _Container.Length)
		{
			containerIndex = 0;
		}
	}
	
	void create_MUV_Truck(Vector3 position, int LaneIndex)
	{
		_MUV_Truck[muvTruckIndex].position = new Vector3(position.x, _MUV_Truck[muvTruckIndex].position.y, position.z);  
		_MUV_Truck[muvTruckIndex].GetComponent<CarScript>().LaneIndex = LaneIndex;
		muvTruckIndex++;
		
		if (muvTruckIndex >= _MUV_Truck.Length)
		{
			muvTruckIndex = 0;
		}
	}
	
	void createVan (Vector3 position, int LaneIndex)
	{
		_Van[vanIndex].position = new Vector3(position.x, _Van[vanIndex].position.y, position.z);  
		_Van[vanIndex].GetComponent<CarScript>().LaneIndex = LaneIndex;
		vanIndex++;
		
		if (vanIndex >= _Van.Length)
		{
			vanIndex = 0;
		}
	}
	
	void createCar05 (Vector3 position, int LaneIndex)
	{
		_car_05[car5Index].position = new Vector3(position.x, _car_05[car5Index].position.y, position.z);  
		_car_05[car5Index].GetComponent<CarScript>().LaneIndex = LaneIndex;
		car5Index++;
		
		if (car5Index >= _car_05.Length)
		{
			car5Index = 0;
		}
	}
	
	void createCar06 (Vector3 position, int LaneIndex)
	{
		_car_06[car6Index].position = new Vector3(position.x, _car_06[car6Index].position.y, position.z);  
		_car_06[car6Index].GetComponent<CarScript>().LaneIndex = LaneIndex;
		car6Index++;
		
		if (car6Index >= _car_06.Length)
		{
			car6Index= 0;
		}
	}
	
	void createSkidpatch_1(Vector3 position, int LaneIndex)
	{
		_skidPatch1[skidIndex_1].position = new Vector3(position.x, _skidPatch1[skidIndex_1].position.y, position.z);
		
		skidIndex_1++;
		
		if (skidIndex_1 >= _skidPatch1.Length)
		{
			skidIndex_1 = 0;
		}
	} 
	
	void createSkidpatch_2(Vector3 position, int LaneIndex)
	{
		_skidPatch2[skidIndex_2].position = new Vector3(position.x, _skidPatch2[skidIndex_2].position.y, position.z);
		
		skidIndex_2++;
		
		if (skidIndex_2 >= _skidPatch2.Length)
		{
			skidIndex_2 = 0;
		}
	}
	
	/// <summary>
	/// Places a ramp and its paired skid patch 3 from the same slot; the patch goes at x 0, 4 units
	/// further along z, whatever the ramp's lane.
	/// </summary>
	void createRamp(Vector3 position, int LaneIndex)
	{
		_ramp[rampIndex].position = new Vector3(position.x, _ramp[rampIndex].position.y, position.z); 
		
		_skidPatch3[rampIndex].position = new Vector3(0, _skidPatch3[rampIndex].position.y, position.z + 4); 
		
		rampIndex++;
		
		if (rampIndex >= _ramp.Length)
		{
			rampIndex = 0;
		}
	}
	
	/// <summary>
	/// Cones are not pooled: each placement instantiates a new copy at the lane's x and z, keeping
	/// the prefab's height.
	/// </summary>
	void createCone(Vector3 position, int LaneIndex)
	{
		int _index = Random.Range(0, 50);
		if (_index <= 50)
		{
			Instantiate(cone_3V, new Vector3(position.x, cone_3V.position.y, position.z), Quaternion.identity);
		}
		else
		{
			Instantiate(cone_3H, new Vector3(position.x, cone_3H.position.y, position.z), Quaternion.identity);
		}
	}
	#endregion


	#region Coins
	/// <summary>
	/// setLevelDifficulty fills these limits; before it runs they are 0, so coinsSetCreated &lt;
	/// coinsSetCount fails and no set is placed.
	/// </summary>
	Vector3 previousCoinsPos;
	int nextCoinsDist = 0, coinsSetCount = 0, coinsSetCreated = 0;
	int coinLaneIndex = 0;
	ArrayList coinLane = new ArrayList ();

	/// <summary>
	/// Picks one of the lanes left free by the last vehicle spawn, or lane 0 if the list is empty,
	/// and places a set once it is nextCoinsDist past the previous set and under the per-pattern
	/// limit. With coinsSetCount 2, a third set waits until setNextPattern resets the count.
	/// </summary>
	void createCoinsSet()
	{
		int index = coinLane.Count > 0 ? (int)coinLane [Random.Range (0, coinLane.Count)] : 0;
		if (Lanes [index].position.z - previousCoinsPos.z >= nextCoinsDist && coinsSetCreated < coinsSetCount) {
			coinsSetCreated++;
			previousCoinsPos = Lanes [index].position;
			Instantiate (coinsSet, new Vector3 (previousCoinsPos.x, coinsSet.position.y, previousCoinsPos.z), Quaternion.identity);
		}
	}
	#endregion
}
