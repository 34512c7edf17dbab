// Stands in for the Veniso ad banner wrapper, which can't be had here (written from the callers): logs each call, shows nothing.
using UnityEngine;

public class VenisoIntegration : MonoBehaviour
{
	public static VenisoIntegration SharedInstance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(VenisoIntegration)) as VenisoIntegration;
				if (_instance == null)
				{
					_instance = new GameObject("VenisoIntegration").AddComponent<VenisoIntegration>();
					DontDestroyOnLoad(_instance.gameObject);
				}
			}
			return _instance;
		}
	}

	private static VenisoIntegration _instance = null;

	public void hideTheBanner() { Debug.Log("Veniso hideTheBanner"); }
}
