using UnityEngine;

/// <summary>
/// Key 2. While Salman stands at it isDoorKey2 is up; once the action button has collected it,
/// the key leaves the scene and the HUD shows it.
/// </summary>
public class DoorKey2 : MonoBehaviour {

	#region Singleton
	public static DoorKey2 SharedInstance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(DoorKey2)) as DoorKey2;
			}
			return _instance;
		}
	}
	
	private static DoorKey2 _instance = null;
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
			InGameController.SharedInstance.isDoorKey2 = true;
	}

	void OnTriggerExit(Collider other)
	{
		if (other.gameObject.tag == "Player")
			InGameController.SharedInstance.isDoorKey2 = false;
	}
}
