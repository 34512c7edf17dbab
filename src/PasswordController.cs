using UnityEngine;

/// <summary>
/// The level's password: four characters of the keypad (A-C, 0-9), made when first needed.
/// </summary>
public class PasswordController : MonoBehaviour {

	#region Singleton
	public static PasswordController SharedInstance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(PasswordController)) as PasswordController;
			}
			return _instance;
		}
	}
	
	private static PasswordController _instance = null;
	#endregion

	public static string passwordGenrator = string.Empty;
	public bool isLokerPassword;

	// Each level starts without a password.
	void Awake()
	{
		passwordGenrator = string.Empty;
	}

	public void setLockerPassword()
	{
		const string keys = "ABC0123456789";
		passwordGenrator = string.Empty;
		for (int i = 0; i < 4; i++)
		{
			passwordGenrator += keys[Random.Range(0, keys.Length)];
		}
	}
}
