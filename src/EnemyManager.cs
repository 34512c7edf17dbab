using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Runs the fight level's enemies: each frame it steps every enabled one, and it chooses the
/// three living enemies nearest the player to attack.
/// </summary>
public class EnemyManager : MonoBehaviour {

	#region Singleton
	public static EnemyManager SharedInstance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(EnemyManager)) as EnemyManager;
			}
			return _instance;
		}
	}
	
	private static EnemyManager _instance = null;
	#endregion

	public EnemyController[] enemies;
	public Transform[] spawnPoints;
	public int enemyStrength = 3;
	public bool isEnemyAttacking;
	public int enemyOutsideRoom;
	public Transform enemyNumberFlow;
	public GameObject bloodSplashEffect;

	// Counts every selection, so the first three chosen get ids 1 to 3 and later ones 4 and up.
	private int selectedCount;

	void Start()
	{
		activateThreeEnemiesNearToPlayer();
	}

	void Update()
	{
		foreach (EnemyController enemy in enemies)
		{
			if (enemy.enabled)
				enemy.EnemyUpdate();
		}
	}

	/// <summary>
	/// Selects the living enemies nearest the player, three at most; the others stop attacking.
	/// An enemy keeps its id while it stays selected.
	/// </summary>
	public void activateThreeEnemiesNearToPlayer()
	{
		Vector3 playerPos = PlayerController.SharedInstance.transform.position;
		List<EnemyController> living = new List<EnemyController>();
		foreach (EnemyController enemy in enemies)
		{
			if (enemy.enabled && !enemy.isDead)
				living.Add(enemy);
		}
		living.Sort((a, b) => Vector3.Distance(a.transform.position, playerPos).CompareTo(Vector3.Distance(b.transform.position, playerPos)));
		foreach (EnemyController enemy in enemies)
		{
			int rank = living.IndexOf(enemy);
			bool selected = rank >= 0 && rank < 3;
			if (selected && !enemy.isSelectedToAttack)
				enemy.enemySelectedId = ++selectedCount;
			enemy.isSelectedToAttack = selected;
		}
	}
}
