using UnityEngine;

/// <summary>
/// The letter pad note with the password. It draws while shown; a tap closes it.
/// </summary>
public class LetterPopup : MonoBehaviour {

	#region Singleton
	public static LetterPopup SharedInstance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(LetterPopup)) as LetterPopup;
			}
			return _instance;
		}
	}
	
	private static LetterPopup _instance = null;
	#endregion

	public bool isPopupShow;
	public bool isComputerpopup;

	// Runs after GUIManager's OnGUI (on the GameManager, created first), whose robbery HUD raises isPopupShow.
	void OnGUI()
	{
		if (isPopupShow)
		{
			GameManager.SharedInstance.showLetterPadPopup();
			if (Input.GetMouseButtonDown(0))
			{
				isPopupShow = false;
				InGameController.SharedInstance.showLetterPadPopup = false;
			}
		}
	}
}
