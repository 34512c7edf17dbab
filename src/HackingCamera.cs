using UnityEngine;

/// <summary>
/// The computer that controls a security camera. While Salman stands at it isComputerPassword is up.
/// </summary>
public class HackingCamera : MonoBehaviour {

	#region Singleton
	public static HackingCamera SharedInstance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(HackingCamera)) as HackingCamera;
			}
			return _instance;
		}
	}
	
	private static HackingCamera _instance = null;
	#endregion

	public GameObject securityCamera;

	public void setCameraOff()
	{
		securityCamera.SetActive(false);
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player")
			InGameController.SharedInstance.isComputerPassword = true;
	}

	void OnTriggerExit(Collider other)
	{
		if (other.gameObject.tag == "Player")
			InGameController.SharedInstance.isComputerPassword = false;
	}
}
