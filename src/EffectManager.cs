using UnityEngine;

/// <summary>
/// The fight levels' hit effects, each a copy of its prefab at the given point.
/// </summary>
public class EffectManager : MonoBehaviour {

	#region Singleton
	public static EffectManager SharedInstance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(EffectManager)) as EffectManager;
			}
			return _instance;
		}
	}
	
	private static EffectManager _instance = null;
	#endregion

	public GameObject enemyPunchEffect;
	public GameObject enemyDustEffect;

	public void playEnemyPunchEffect(Vector3 pos)
	{
		// An effect plays once, then its copy goes.
		Destroy(Instantiate(enemyPunchEffect, pos, Quaternion.identity), 1f);
	}

	public void playEnemyDustEffect(Vector3 pos)
	{
		Destroy(Instantiate(enemyDustEffect, pos, Quaternion.identity), 1f);
	}
}
