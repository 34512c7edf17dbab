using UnityEngine;

/// <summary>
/// Key 1. While Salman stands at it isDoorKey1 is up; once the action button has collected it,
/// the key leaves the scene and the HUD shows it.
/// </summary>
public class DoorKey1 : MonoBehaviour {

	#region Singleton
	public static DoorKey1 SharedInstance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(DoorKey1)) as DoorKey1;
			}
			return _instance;
		}
	}
	
	private static DoorKey1 _instance = null;
	#endregion

	public bool isKeyCollected;

	void Update()
	{
		if (isKeyCollected)
		{
			InGameController.SharedInstance.isGUiKeyShowing = true;
			gameObject.SetActive(false);
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player")
			InGameController.SharedInstance.isDoorKey1 = true;
	}

	void OnTriggerExit(Collider other)
	{
		if (other.gameObject.tag == "Player")
			InGameController.SharedInstance.isDoorKey1 = false;
	}
}
