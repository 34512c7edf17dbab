/*
 * Gives scripts one shared scene instance through a cached lookup; InGameController sets
 * currentTween to the cleared or failed popup state when a level ends.
 */
using UnityEngine;

/// <summary>
/// Records which popup tween is the current one.
/// </summary>
public class LeanTweenManager : MonoBehaviour {

	#region Singleton
	public static LeanTweenManager SharedInstance
	{
		get
		{
			if (_instance == null)
			{
				// Searched for once and then cached; while no LeanTweenManager is in the scene
				// this stays null, so every get searches again.
				_instance = FindObjectOfType(typeof(LeanTweenManager)) as LeanTweenManager;
			}
			return _instance;
		}
	}

	private static LeanTweenManager _instance = null;
	#endregion

	public LEANTWEEN_STATES currentTween;

	public void setCurrentTween(LEANTWEEN_STATES state)
	{
		currentTween = state;
	}
}
