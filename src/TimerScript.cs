/*
 * Keeps the level clock as minutes, seconds and a text label, driven by a one-second
 * InvokeRepeating tick. startCountDown runs down from totalMin minus one minutes plus 60 seconds;
 * at zero it stops, sets GameSatus to -1 if still 0, and plays the fail sound. startClockTime
 * counts up instead. addTimeSec and addTimeMin extend a countdown but never past its starting
 * value.
 */
using UnityEngine;

public class TimerScript : MonoBehaviour {

	#region Singleton
	public static TimerScript SharedInstance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(TimerScript)) as TimerScript;
			}
			return _instance;
		}
	}
	
	private static TimerScript _instance = null;
	#endregion

	public string 	elapsedTime;

	public int 		minutes;
	public int 		seconds ;
	public bool 	isTimeclockStarted;
	public string 	timeLabel = "00:00";

	private int totalGameMin;

	/// <summary>
	/// Example with 4 minutes: 3:60 ticks to 3:59; when seconds reach 0 they refill to 60 and one
	/// minute is taken. In the last minute, each tick at 10 seconds or less plays the countdown
	/// sound.
	/// </summary>
	void updateCountDown()
	{
		seconds --;

		if(minutes <= 0 && seconds <= 10)
		{
			MySound.playSound(SOUND_CLIP.COUNT_DOWN, transform, true);
		}
		if (seconds <= 0) {
			seconds = 60;
			if(minutes <=0)
			{
				seconds = 0;
			}
			
			minutes --;
			minutes = Mathf.Clamp(minutes, 0, totalGameMin);
			if (minutes <= 0 && seconds <= 0)
			{
				stopClock();
				checkGameStatus();
				MySound.StopSound(SOUND_CLIP.COUNT_DOWN, transform);
				MySound.playSound(SOUND_CLIP.LEVEL_FAIL, transform, false);
			}
		}
		timeLabel = string.Empty + minutes.ToString("00") + ":" + seconds.ToString("00");   
	}
	
	public void startCountDown(int totalMin)
	{
		isTimeclockStarted = true;
		totalGameMin = totalMin;	
		minutes = totalGameMin - 1;
		seconds = 60;
		InvokeRepeating("updateCountDown", 0.0f ,1.0f);
		
	}

	public void getTimeElapsedValue()
	{
		// The countdown starts at (totalGameMin-1):60, so that minute is in the seconds.
		int elapsedMin = totalGameMin - 1 - minutes;
		// Example: a total of 4 minutes read at 2:30 gives 01:30.
		float elapsedSec =  60 - seconds;
		elapsedTime = string.Empty + elapsedMin.ToString("00") + ":" + elapsedSec.ToString("00");
	}
	
	void updateClockTime()
	{
		seconds ++;
		
		if(seconds >= 60)
		{
			seconds = 0;
			minutes ++;
			if(minutes >=60)
			{
				minutes = 0;
			}
		}
		timeLabel = string.Empty + minutes.ToString("00") + ":" + seconds.ToString("00");   
	}
	

	public void startClockTime()
	{
		isTimeclockStarted = true;
		minutes = 0;
		seconds = 0;
		InvokeRepeating("updateClockTime", 0.0f ,1.0f);
		
	}

	public void addTimeMin(int min)
	{
		if (minutes +min >= totalGameMin)
		{
			minutes = totalGameMin -1;	
			seconds = 60;
		}
		else
		{
			minutes += min;	
		}	
	}
	
	/// <summary>
	/// Example: 2:55 plus 10 seconds gives 65, so seconds become 5 and addTimeMin(1) makes 3:05. If
	/// that reaches totalGameMin, the clock resets to its starting value instead. Bonus time adds 8
	/// more seconds first.
	/// </summary>
	public void addTimeSec(int sec)
	{
		if (BikeController.SharedInstance.isBonusTimeValue == 1)
		{
			sec += 8;
		}
		if (seconds + sec >= 60)
		{
			seconds = seconds + sec - 60;
			addTimeMin(1);
		}
		else
		{
			seconds += sec;	
		}	
	}
	
	public void stopClock()
	{
		// Cancels whichever tick the endless flag selects.
		if (PatternManager.SharedInstance.isEndLessMode)
			CancelInvoke("updateClockTime");
		else
			CancelInvoke("updateCountDown");
	}

	void checkGameStatus()
	{   
		Debug.Log("Checking Game Status");
		// Changes the status only while it is still 0, so a result already set is kept.
		if (BikeController.SharedInstance.GameSatus == 0)
		{
			BikeController.SharedInstance.GameSatus = -1;
		}
	}
}
