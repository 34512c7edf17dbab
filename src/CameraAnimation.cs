using UnityEngine;

/// <summary>
/// On the main camera: plays its intro clip, then starts the race.
/// </summary>
public class CameraAnimation : MonoBehaviour {

	#region Singleton
	public static CameraAnimation SharedInstance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(CameraAnimation)) as CameraAnimation;
			}
			return _instance;
		}
	}
	
	private static CameraAnimation _instance = null;
	#endregion

	// The clock shown before the countdown, one per LevelIndex 1..7: the minutes setLevelDifficulty gives.
	public string[] timeTravel = {"04:00", "06:00", "07:00", "07:00", "07:00", "00:00", "00:00"};
	public AnimationClip introClip;
	bool isRaceStarted;

	void Start()
	{
		animation.Play(introClip.name);
	}

	void Update()
	{
		// The race starts once the intro clip has played out.
		if (!isRaceStarted && !animation.isPlaying)
		{
			isRaceStarted = true;
			BikeController.SharedInstance.StartBike();
			StartCoroutine(BikeController.SharedInstance.StartRace(1f));
		}
	}
}
