using UnityEngine;

/// <summary>
/// The locked exit. While Salman stands at it isDoorKeyLock2 is up: the right arrow stops and the
/// action button opens it.
/// </summary>
public class KeyLock2 : MonoBehaviour {

	#region Singleton
	public static KeyLock2 SharedInstance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(KeyLock2)) as KeyLock2;
			}
			return _instance;
		}
	}
	
	private static KeyLock2 _instance = null;
	#endregion

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player")
			InGameController.SharedInstance.isDoorKeyLock2 = true;
	}

	void OnTriggerExit(Collider other)
	{
		if (other.gameObject.tag == "Player")
			InGameController.SharedInstance.isDoorKeyLock2 = false;
	}
}
