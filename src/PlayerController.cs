using UnityEngine;
using System.Collections;

/// <summary>
/// The fight levels' player: the state and the hit counters that the enemies read and write.
/// </summary>
public class PlayerController : MonoBehaviour {

	#region Singleton
	public static PlayerController SharedInstance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(PlayerController)) as PlayerController;
			}
			return _instance;
		}
	}
	
	private static PlayerController _instance = null;
	#endregion

	public PLAYER_STATES currentState;
	public bool isAttacking;
	public bool isPlayerRunning;
	public bool isPlayingComboShot;
	public bool isplayingEndlessMode;
	public bool isComboAttack;
	public bool isDeathBlow;
	// 0 before the first strike, 1 while its text shows, 2 once it has shown.
	public int isFirstStrike;
	public int totalComboHits;
	public int totalFirstStrikeHits;
	public int totalDeathBlowHits;
	public float specialDamageValue;
	public float damageGivenValue = 1f;
	public EnemyController EnemySelectedToHit;
	public Transform faceHitPos;

	/// <summary>
	/// Each state plays the clip of the same name.
	/// </summary>
	public void setCurrentStateTo(PLAYER_STATES state)
	{
		currentState = state;
		animation.Play(state.ToString());
	}

	/// <summary>
	/// The first-strike, combo and death-blow texts show for 2 s.
	/// </summary>
	public IEnumerator resetSpecialTextFlags()
	{
		yield return new WaitForSeconds(2f);
		isComboAttack = false;
		isDeathBlow = false;
		if (isFirstStrike == 1)
			isFirstStrike = 2;
	}
}
