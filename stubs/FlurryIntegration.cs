// Stands in for the Flurry analytics wrapper, which can't be had here (written from the callers): logs each call, sends nothing.
using UnityEngine;

public class FlurryIntegration : MonoBehaviour
{
	public static FlurryIntegration SharedInstance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(FlurryIntegration)) as FlurryIntegration;
				if (_instance == null)
				{
					_instance = new GameObject("FlurryIntegration").AddComponent<FlurryIntegration>();
					DontDestroyOnLoad(_instance.gameObject);
				}
			}
			return _instance;
		}
	}

	private static FlurryIntegration _instance = null;

	public void LogEventsFlurry(string eventName) { Debug.Log("Flurry LogEventsFlurry " + eventName); }
	public void LogTimeEventsFlurry(string eventName) { Debug.Log("Flurry LogTimeEventsFlurry " + eventName); }
	public void endTimedEventFlurry(string eventName) { Debug.Log("Flurry endTimedEventFlurry " + eventName); }
}
