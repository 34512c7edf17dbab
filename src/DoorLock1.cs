using UnityEngine;

/// <summary>
/// The password door. While Salman stands at it isLetterPad is up: the action button shows the
/// letter pad note with the password.
/// </summary>
public class DoorLock1 : MonoBehaviour {

	#region Singleton
	public static DoorLock1 SharedInstance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(DoorLock1)) as DoorLock1;
			}
			return _instance;
		}
	}
	
	private static DoorLock1 _instance = null;
	#endregion

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player")
			InGameController.SharedInstance.isLetterPad = true;
	}

	void OnTriggerExit(Collider other)
	{
		if (other.gameObject.tag == "Player")
			InGameController.SharedInstance.isLetterPad = false;
	}
}
