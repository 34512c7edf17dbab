using UnityEngine;

/// <summary>
/// The store board's data: the PlayerPrefs keys of the seven bonuses, the upgrade values whose
/// counts are the upgrade caps, and the coin total shown on the board.
/// </summary>
public class UIBikeUpgradeController : MonoBehaviour {

	#region Singleton
	public static UIBikeUpgradeController SharedInstance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(UIBikeUpgradeController)) as UIBikeUpgradeController;
			}
			return _instance;
		}
	}

	private static UIBikeUpgradeController _instance = null;
	#endregion

	public string[] bonusID;
	public bool[] bonusPurchased;

	public float[] CycleNitrous;
	public float[] CycleAcceleration;
	public float[] BikeNitrous;
	public float[] BikeAcceleration;

	public TextMesh TotalCoin;
}
