/*
 * Shows a short score popup near the rider when enabled. It plays the coin sound and adds an
 * overtake point, and on level 4 it completes the mission at 50 points. The label reads +1 on
 * level 4 and +10 with a coin icon elsewhere.
 */
using UnityEngine;

public class PointController : MonoBehaviour {
	
	float fadeTime = 0;	
	
	float targY;
	
	Vector3 screenPos ;

	void OnEnable()
	{
		// Read only once, so the popup stays where the rider was when it appeared.
		screenPos = Camera.main.WorldToScreenPoint(BikeController.SharedInstance.transform.position);
		targY = 100;
		MySound.playSound (SOUND_CLIP.COIN_COLLECT, transform, false);
		BikeController.SharedInstance.OvertakePoints ++;

		if (PatternManager.SharedInstance.LevelIndex == 4)
		{
			if (BikeController.SharedInstance.OvertakePoints >= 50)
			{
				BikeController.SharedInstance.isMissionComplete = true;
			}
		}
	}
	void OnGUI () 
	{
		gui.setGUIScale ();
		fadeTime += Time.deltaTime * 30;
		
		// Stays fully opaque until fadeTime passes 50, and is fully faded by 57.
		GUI.color = new Color(1, 1, 1, 1 - (fadeTime - 50) / 7);
		gui.BeginGroup(screenPos.x - 55, screenPos.y + 150 + targY, 85, 50, string.Empty);
		gui.Label(0, 0, 80, 70, PatternManager.SharedInstance.LevelIndex == 4 ? "+1" : "+10", 28, Color.yellow,TextAnchor.UpperLeft);
		if (PatternManager.SharedInstance.LevelIndex != 4)
			gui.DrawTexture(43, 8, 25, 25, IMAGE_TYPE.TEX_COIN);
		gui.EndGroup();
		
	}
	
	void Update () 
	{
		// Falling at 200 per second from 100 to below -100 takes about one second, after which the
		// popup destroys itself.
		targY -= Time.deltaTime * 200;
		if (targY < -100)
		{
			fadeTime = 0;
			targY = 100;	 
			Destroy(gameObject);
		}
		
	}
}
