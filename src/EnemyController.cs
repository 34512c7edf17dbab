/*
 * Runs one melee enemy as a per-frame state machine. setCurrentStateTo takes an ENEMY_FIGHT_STATES
 * value and stores the matching method in the _currentState delegate. It also sets up the
 * AnimationStateMachine, nav agent and colliders for that state. EnemyUpdate is called from
 * outside, not by Unity's Update, and runs that delegate each frame; each state method reads its
 * clip's normalized time, fires hits, effects and sounds at fixed thresholds tracked by
 * hitEffectCount, and changes state near the clip's end. Damage goes through setLife, which feeds
 * the life bar and the player's bonus counters. EnemyManager's shared isEnemyAttacking flag lets a
 * new attack start only while no other is flagged, and each finishing attack or hurt state clears
 * it.
 */
using UnityEngine;
using System.Collections;
using Mixamo;

/// <summary>
/// Also acts as the AnimationStateMachine's transition handler; Awake registers it before anything
/// else touches the machine.
/// </summary>
[RequireComponent(typeof(CharacterController))]
public class EnemyController : MonoBehaviour, TransitionHandler
{
	
	/// <summary>
	/// Flat list of pairs: each even index holds a key name and the next odd index its label.
	/// </summary>
	private string[] keys = new string[]{
		"W", "Forward",
		"A", "Turn Left",
		"D", "Turn Right",
		"Space", "Jump",
		"Shift", "Run",
	};
	
	private AnimationStateMachine asm;
	private AnimationStateMachine.RootMotionResult result;
	
	/// <summary>
	/// Allows every transition, whatever the guard, source or destination, so the state machine
	/// never refuses a change requested here.
	/// </summary>
	public bool CanTransitionTo (string guard, string source, string destination){
		return  true;
	}
	
	public string[] KeyControls( )
	{
		return keys;
	}
	
	/// <summary>
	/// Looks the component up again on every call rather than caching it.
	/// </summary>
	private AnimationStateMachine GetASM(){ return GetComponent<AnimationStateMachine> (); }
	
	void Awake( )
	{		
		
		// Turning the component off and on again runs its OnDisable and OnEnable callbacks, if it
		// defines them, before the handler is registered.
		GetComponent<AnimationStateMachine> ().enabled = false;
		GetComponent<AnimationStateMachine> ().enabled = true;
		
		GetASM ().SetTransitionHandler (this);
		// asm must be set here, before Start, because init's setCurrentStateTo uses it
		// immediately.
		asm = GetASM ();
		
	}
	
	/// <summary>
	/// -1 means the enemy has no spawn point. idle then turns the agent off, OnTriggerEnter ignores
	/// room doors, and MOVE_TO_SPAWN_POINT, which indexes spawnPoints with this value, is never
	/// entered through the door trigger.
	/// </summary>
	public int spawnIndex = -1;

	public delegate void CurrentState ();

	/// <summary>
	/// Holds the current state's per-frame method; it stays null until the first setCurrentStateTo,
	/// and EnemyUpdate does nothing while it is null.
	/// </summary>
	public CurrentState _currentState;	
	
	/// <summary>
	/// Only lowered through setLife, which does not clamp it, so it can go below zero; any value at
	/// or under zero drives the death paths.
	/// </summary>
	public float life = 100f;	
	
	public ENEMY_FIGHT_STATES currentState;
	/// <summary>
	/// Set from currentState on every setCurrentStateTo, including the nested call when a hurt
	/// turns into a fall.
	/// </summary>
	public ENEMY_FIGHT_STATES previousState;
	
	/// <summary>
	/// State methods read this component's clip normalizedTime to time hits and exits; init sets it
	/// to clamp so a finished clip holds its last pose.
	/// </summary>
	public Animation animation_Child;
	private Animation animation_Parent;
	private Transform myTransform;
	public Transform target;
	public CharacterController EnemyCharController;
	public NavMeshAgent nav;
	
	public Transform Root;
	/// <summary>
	/// Used as the root-motion pelvis for in-place attacks and hurts; Root is used instead for the
	/// knockdowns that run automatic root motion.
	/// </summary>
	public Transform GlobalRoot;
	
	/// <summary>
	/// setCurrentStateTo resets this to 5 on every change; the attack states raise it to 10, so
	/// isplayerInHitRange reaches further while a strike plays.
	/// </summary>
	public float attackDistance = 5f;

	public bool isDead;
	/// <summary>
	/// Set from outside; while false, idle and move keep the enemy passive and idle, and
	/// EnemyUpdate neither chases nor attacks.
	/// </summary>
	public bool isSelectedToAttack;
	public bool isReadyToAttack;
	public bool isOutSideRoom;
	public Vector3 originPos;
	/// <summary>
	/// A value of 3 makes MOVE start activateThirdEnemy; 4 or more makes moveToSpawnPoint face the
	/// agent's destination.
	/// </summary>
	public int enemySelectedId;
	public bool isAttack = true;
	public int blockAttackRange;
	
	public LifeBar_Fight lifeBar;
	public Renderer myRenderer;
	
	/// <summary>
	/// Anchor points for hit rays, effects and sounds; punchHitPos is also the origin of move's
	/// obstacle ray.
	/// </summary>
	public Transform punchHitPos;
	public Transform leftPunchPos;
	public Transform rightPunchPos;
	public Transform leftKickPos;
	public Transform rightKickPos;

	/// <summary>
	/// Per-state progress counter that setCurrentStateTo resets to 0. Each state method raises it
	/// step by step so every timed event (hit, effect, sound) fires once per entry.
	/// </summary>
	public int hitEffectCount = 0;

	void Start () {
		init();
	}
	
	public Transform navDestination;
	
	/// <summary>
	/// Makes the endless-mode enemy counter appear only the first time this enemy's life reaches
	/// zero.
	/// </summary>
	private bool isEnemyCalculated;
	
	/// <summary>
	/// Caches components and the Player-tagged object, then starts the two random rerolls and the
	/// first state.
	/// </summary>
	private void init(){
		myTransform = transform;		
		EnemyCharController = GetComponent<CharacterController>();
		target = GameObject.FindGameObjectWithTag("Player").transform;
		nav = GetComponent<NavMeshAgent>();
		// With ClampForever the clip holds its last frame, so a threshold check on normalizedTime
		// that has passed keeps passing on later frames.
		animation_Child.wrapMode = WrapMode.ClampForever;
		previousState = ENEMY_FIGHT_STATES.NONE;
		isDead = false;
		originPos = myTransform.position;
		myRenderer.material.mainTexture = Images.getTexture (IMAGE_TYPE.Salman_Khan_Enemy_01_01);
		// attackRange is rerolled to 0–99 every 0.2 s and moveRange every 2.2 s, both starting
		// after 0.1 s.
		InvokeRepeating ("setAttackRange",.1f,.2f);
		InvokeRepeating ("setMoveRange",.1f,2.2f);
		// An enemy already sent toward its spawn point before Start keeps that state; any other
		// starts idle.
		if (currentState != ENEMY_FIGHT_STATES.MOVE_TO_SPAWN_POINT) {
			setCurrentStateTo (ENEMY_FIGHT_STATES.IDLE);
		}
	}
	
	/// <summary>
	/// Order per frame: chase, face the player, wall check, run the state, force a fall on zero
	/// life, then pin the height.
	/// </summary>
	public void EnemyUpdate () {
		if (_currentState == null)
			return;
		
		// Sidestepping is left out so the chase destination does not replace the sidestep point
		// that moveSideWay aims for.
		if(nav.enabled && !isDead && target && isSelectedToAttack && currentState != ENEMY_FIGHT_STATES.MOVE_SIDEWAYS)
			nav.SetDestination(target.position);
		
		// Reads as (target, alive and agent on) or (target and not selected), so unselected
		// enemies still turn toward the player.
		if(target && !isDead && nav.enabled || (target && !isSelectedToAttack))
			myTransform.LookAt(PlayerController.SharedInstance.transform);
		checkForWallCollision ();
		_currentState ();
		// When life is at or under zero, the enemy is forced into COMBO_KICK_FALL unless it is
		// already falling or the player is mid combo kick. Once isDead is set this happens again
		// only from state NONE.
		if (life <= 0f) {
			if(!isDead || (currentState == ENEMY_FIGHT_STATES.NONE))
			if(currentState != ENEMY_FIGHT_STATES.COMBO_KICK_FALL && PlayerController.SharedInstance.currentState != PLAYER_STATES.COMBO_KICK)
				setCurrentStateTo(ENEMY_FIGHT_STATES.COMBO_KICK_FALL);
		}
		if (myTransform) {
			// Holds the body at y = -0.12 every frame, whatever the agent or root motion did.
			myTransform.position = new Vector3(myTransform.position.x,-.12f,myTransform.position.z);		
		}
	}
	
	/// <summary>
	/// First resets the settings shared by all states (attack reach 5, manual root motion, life bar
	/// hidden, hitEffectCount 0), then applies the chosen state's own setup.
	/// </summary>
	public void setCurrentStateTo(ENEMY_FIGHT_STATES state){
		previousState = currentState;
		currentState = state;
		attackDistance = 5f;
		asm.RootMotionMode = AnimationStateMachine.RootMotionModeType.Manual;
		lifeBar.transform.gameObject.SetActive (false);
		hitEffectCount = 0;
		switch (currentState) {
		case ENEMY_FIGHT_STATES.IDLE:
			_currentState = new CurrentState(idle);
			isReadyToAttack = true;
			break;
		case ENEMY_FIGHT_STATES.MOVE:
			_currentState = new CurrentState(move);
			nav.enabled = true;
			// Enemy 3 has moveRange held at 100 for 7 s; any other enemy rerolls it right away.
			if(enemySelectedId == 3)
				StartCoroutine(activateThirdEnemy());
			else
				moveRange = Random.Range(0,100) ;
			break;
		case ENEMY_FIGHT_STATES.LEFTPUNCH:
			_currentState = new CurrentState(leftPunch);
			asm.rmSetup.pelvis = GlobalRoot;
			asm.ChangeState ("leftpunch");
			asm.graph.ControlParams["leftpunch_speed"] = 1.5f;
			attackDistance = 10f;
			// Rewinding the clip lets the state method's thresholds fire again from the start; the
			// same step is repeated for each attack and hurt below.
			animation_Child ["leftpunch"].normalizedTime = 0f;
			break;
		case ENEMY_FIGHT_STATES.RIGHTPUNCH:
			_currentState = new CurrentState(rightPunch);
			asm.rmSetup.pelvis = GlobalRoot;
			asm.ChangeState ("rightpunch");
			asm.graph.ControlParams["rightpunch_speed"] = 1.5f;
			attackDistance = 10f;
			animation_Child ["rightpunch"].normalizedTime = 0f;
			break;
		case ENEMY_FIGHT_STATES.DOUBLE_PUNCH:
			_currentState = new CurrentState(doublePunch);
			asm.rmSetup.pelvis = GlobalRoot;
			asm.ChangeState ("double_punch");
			asm.graph.ControlParams["double_punch_speed"] = 1.5f;
			attackDistance = 10f;
			animation_Child ["double_punch"].normalizedTime = 0f;
			break;
		case ENEMY_FIGHT_STATES.PUNCH_KICK:
			_currentState = new CurrentState(punchkick);
			asm.rmSetup.pelvis = GlobalRoot;
			asm.ChangeState ("punchandkick");
			asm.graph.ControlParams["punchandkick_speed"] = 1.5f;
			animation_Child ["punchandkick"].normalizedTime = 0f;
			attackDistance = 10f;
			break;
		case ENEMY_FIGHT_STATES.ROUND_KICK:
			_currentState = new CurrentState(roundKick);
			asm.rmSetup.pelvis = GlobalRoot;
			asm.ChangeState ("round_kick");
			asm.graph.ControlParams["round_kick_speed"] = 1f;
			attackDistance = 10f;
			animation_Child ["round_kick"].normalizedTime = 0f;
			break;
		case ENEMY_FIGHT_STATES.HURT:
			_currentState = new CurrentState(hurt);
			asm.rmSetup.pelvis = GlobalRoot;			
			// Damage is 10, or 15 during a player combo shot, minus enemyStrength. For example,
			// with strength 2 and life 100, a plain hit leaves 92 and a combo hit 87.
			setLife(life - ((PlayerController.SharedInstance.isPlayingComboShot ? 15 : 10) - EnemyManager.SharedInstance.enemyStrength));
			// A fatal hit becomes a fall at once unless the player is in one of these four combo
			// states. In that case the hurt clip plays, hurt never leaves while life is at or
			// under zero, and EnemyUpdate forces the fall later.
			if(life <= 0 && PlayerController.SharedInstance.currentState != PLAYER_STATES.COMBO_ATTACK && PlayerController.SharedInstance.currentState != PLAYER_STATES.COMBO_KICK
					&& PlayerController.SharedInstance.currentState != PLAYER_STATES.COMBO_GRAB && PlayerController.SharedInstance.currentState != PLAYER_STATES.FLYING_JUMP_KICK){
					// This nested call overwrites the delegate and previousState, but the rest of
					// this HURT case still runs after it returns.
					setCurrentStateTo(ENEMY_FIGHT_STATES.COMBO_KICK_FALL);
			}else{			
				asm.ChangeState ("hurt");
				asm.graph.ControlParams["hurt_speed"] = 1.5f;
				animation_Child ["hurt"].normalizedTime = 0f;
			}
			PlayerController.SharedInstance.specialDamageValue += PlayerController.SharedInstance.damageGivenValue;
			break;
		case ENEMY_FIGHT_STATES.KICK_HURT:
			_currentState = new CurrentState(kickHurt);
			asm.rmSetup.pelvis = GlobalRoot;
			// Kick damage is 15, or 20 during a combo shot, minus enemyStrength; a combo shot also
			// counts toward the player's combo hits.
			setLife(life - ((PlayerController.SharedInstance.isPlayingComboShot ? 20 : 15) - EnemyManager.SharedInstance.enemyStrength));
			if(PlayerController.SharedInstance.isPlayingComboShot){
				PlayerController.SharedInstance.isComboAttack = true;
				PlayerController.SharedInstance.totalComboHits ++;
				PlayerController.SharedInstance.StartCoroutine(PlayerController.SharedInstance.resetSpecialTextFlags());
			}
			if(life <= 0 && PlayerController.SharedInstance.currentState != PLAYER_STATES.COMBO_ATTACK && PlayerController.SharedInstance.currentState != PLAYER_STATES.COMBO_KICK
				   && PlayerController.SharedInstance.currentState != PLAYER_STATES.COMBO_GRAB && PlayerController.SharedInstance.currentState != PLAYER_STATES.FLYING_JUMP_KICK){
					setCurrentStateTo(ENEMY_FIGHT_STATES.COMBO_KICK_FALL);
			}else{
				asm.ChangeState ("kickhurt");
				asm.graph.ControlParams["kickhurt_speed"] = 1.5f;
				animation_Child ["kickhurt"].normalizedTime = 0f;
			}
			PlayerController.SharedInstance.specialDamageValue += PlayerController.SharedInstance.damageGivenValue;
			break;
		case ENEMY_FIGHT_STATES.FRONT_KICK_HURT:
			_currentState = new CurrentState(frontKickHurt);
			asm.rmSetup.pelvis = GlobalRoot;
			asm.ChangeState ("frontkickhurt");
			asm.graph.ControlParams["frontkickhurt_speed"] = 1.5f;
			animation_Child ["frontkickhurt"].normalizedTime = 0f;
			// A flat 10 damage, with no enemyStrength reduction and no check for a fatal hit here.
			setLife(life - 10);
			break;
		case ENEMY_FIGHT_STATES.COMBO_HURT:
			_currentState = new CurrentState(comboHurt);
			asm.rmSetup.pelvis = GlobalRoot;
			// Automatic root motion plus comboHurt's CharacterController.Move carry the body along
			// the knockback, so the agent is switched off.
			asm.RootMotionMode = AnimationStateMachine.RootMotionModeType.Automatic;
			asm.ChangeState ("combo_hurt");
			asm.graph.ControlParams["combo_hurt_speed"] = 1f;
			animation_Child ["combo_hurt"].normalizedTime = 0f;
			nav.enabled = false;
			setLife(life - 20);
			if(life <= 0){
				target = null ;
				isDead = true;
				// tempLife keeps the life at death; the combo grab and combo punch states drain
				// life from this stored value.
				tempLife = life;
				myTransform.GetComponent<SphereCollider>().enabled = false;
			}
			PlayerController.SharedInstance.specialDamageValue += PlayerController.SharedInstance.damageGivenValue;
			isReadyToAttack = false;
			break;
		case ENEMY_FIGHT_STATES.FLYING_JUMP_KICK_HURT:
			_currentState = new CurrentState(flyingJumpKickHurt);
			// A large controller radius while the body is thrown; this hit always kills, setting
			// life to 0.
			EnemyCharController.radius = 30;
			asm.rmSetup.pelvis = Root;
			asm.RootMotionMode = AnimationStateMachine.RootMotionModeType.Automatic;
			asm.ChangeState ("Flying_jump_Kick_hurt");
			asm.graph.ControlParams["Flying_jump_Kick_hurt_speed"] = 0.8f;
			target = null ;
			isDead = true;
			setLife(0);			
			break;
		case ENEMY_FIGHT_STATES.PUNCH_KICK_HURT:
			_currentState = new CurrentState(punchKickHurt);
			asm.rmSetup.pelvis = Root;
			// Entered with automatic root motion, but punchKickHurt switches back to manual on its
			// first frame.
			asm.RootMotionMode = AnimationStateMachine.RootMotionModeType.Automatic;
			asm.ChangeState ("punchKick_Hurt");
			asm.graph.ControlParams["punchKick_Hurt_speed"] = 1.5f;
			animation_Child ["punchKick_Hurt"].normalizedTime = 0f;
			setLife(life - 20);
			PlayerController.SharedInstance.specialDamageValue += PlayerController.SharedInstance.damageGivenValue;
			PlayerController.SharedInstance.specialDamageValue += PlayerController.SharedInstance.damageGivenValue;
			isReadyToAttack = false;
			break;		
		case ENEMY_FIGHT_STATES.DEATH:
			_currentState = new CurrentState(death);
			asm.ChangeState ("death");
			asm.graph.ControlParams["death_speed"] = 1f;
			EnemyCharController.radius = 0f;
			nav.enabled = false;
			target = null;
			// Snaps the body under the skeleton's Root on the ground plane so the death clip
			// starts where the body lies.
			myTransform.position = new Vector3(Root.position.x,0,Root.position.z);
			isDead = true;
			setLife(0);
			isReadyToAttack = false;
			myTransform.GetComponent<SphereCollider>().enabled = false;
			break;
		case ENEMY_FIGHT_STATES.COMBO_KICK_FALL:
			_currentState = new CurrentState(comboKickFall);
			asm.ChangeState ("combo_kick_fall");
			asm.graph.ControlParams["combo_kick_fall_speed"] = 1f;
			animation_Child ["combo_kick_fall"].normalizedTime = 0f;
			// Re-applies the current life so the bar and the player counters update even though no
			// damage is dealt.
			setLife(life);
			if(life <= 0){
				nav.enabled = false;
				target = null ;
				isDead = true;
				myTransform.GetComponent<SphereCollider>().enabled = false;
				// Only a fatal fall brings the next three enemies near the player; a non-fatal
				// fall gets up later through BACK_GETUP.
				EnemyManager.SharedInstance.activateThreeEnemiesNearToPlayer();
				tempLife = life;
			}
			isReadyToAttack = false;
			PlayerController.SharedInstance.specialDamageValue += PlayerController.SharedInstance.damageGivenValue;
			break;
		case ENEMY_FIGHT_STATES.BACK_GETUP:
			_currentState = new CurrentState(backGetUp);
			asm.rmSetup.pelvis = GlobalRoot;
			asm.ChangeState ("back_getup");
			asm.graph.ControlParams["back_getup_speed"] = 1f;
			animation_Child ["back_getup"].normalizedTime = 0f;
			isReadyToAttack = false;
			// Gives the agent its radius back after grab or punch finishes that set it to 0.
			nav.radius = 3f;
			// -1 lets the next fall start a fresh getUpDelay.
			isGetUP = -1; 
			break;
		case ENEMY_FIGHT_STATES.FRONT_GETUP:
			_currentState = new CurrentState(frontGetUp);
			asm.rmSetup.pelvis = GlobalRoot;
			asm.ChangeState ("front_getup");
			asm.graph.ControlParams["front_getup_speed"] = 1f;
			animation_Child ["front_getup"].normalizedTime = 0f;
			myTransform.position = Root.position;
			isReadyToAttack = false;
			nav.radius = 3f;
			isGetUP = -1; 
			break;
		case ENEMY_FIGHT_STATES.BLOCK:			
			_currentState = new CurrentState(block);
			asm.rmSetup.pelvis = GlobalRoot;
			asm.ChangeState ("block");
			asm.graph.ControlParams["block_speed"] = 2f;
			animation_Child ["block"].normalizedTime = 0f;
			setLife(life);
			break;
		case ENEMY_FIGHT_STATES.COMBO_GRAB_HURT:			
			_currentState = new CurrentState(comboGrabHurt);
			asm.RootMotionMode = AnimationStateMachine.RootMotionModeType.Automatic;
			asm.rmSetup.pelvis = Root;
			asm.ChangeState ("combo_grab_hurt");
			asm.graph.ControlParams["combo_grab_hurt_speed"] = 1.3f;
			// Reads the clip through the state machine's target animation rather than
			// animation_Child.
			asm.Target.animation["combo_grab_hurt"].normalizedTime = 0f;
			nav.radius = 0f;
			nav.enabled = false;
			EnemyCharController.radius = 0;
			EnemyCharController.detectCollisions = false;
			target = null ;
			isDead = true;
			// The combo grab is always fatal; comboGrabHurt drains life from tempLife to zero over
			// the clip.
			tempLife = life;
			myTransform.GetComponent<SphereCollider>().enabled = false;
			PlayerController.SharedInstance.specialDamageValue += PlayerController.SharedInstance.damageGivenValue;
			isReadyToAttack = false;
			break;
		
		case ENEMY_FIGHT_STATES.COMBO_PUNCH_HURT:
			_currentState = new CurrentState(comboPunchHurt);
			asm.RootMotionMode = AnimationStateMachine.RootMotionModeType.Automatic;
			asm.rmSetup.pelvis = Root;
			asm.Target.animation["combo_punch_hurt"].normalizedTime = 0f;
			// The animation is not switched here; comboPunchHurt calls ChangeState on its first
			// frame.
			nav.height = 0f;
			nav.radius = 0f;
			nav.enabled = false;
			EnemyCharController.radius = 0;
			EnemyCharController.height = 0f;
			EnemyCharController.detectCollisions = false;
			target = null ;
			isDead = true;
			tempLife = life;
			myTransform.GetComponent<SphereCollider>().enabled = false;
			PlayerController.SharedInstance.specialDamageValue += PlayerController.SharedInstance.damageGivenValue;
			isReadyToAttack = false;
			break;
		case ENEMY_FIGHT_STATES.MOVE_TO_SPAWN_POINT:
			_currentState = new CurrentState(moveToSpawnPoint);
			nav = GetComponent<NavMeshAgent>();
			nav.enabled = true;
			// spawnIndex must be a valid index into spawnPoints.
			nav.SetDestination(EnemyManager.SharedInstance.spawnPoints[spawnIndex].position);
			moveRange = Random.Range(0,100) ;
			break;
		case ENEMY_FIGHT_STATES.MOVE_SIDEWAYS:
			_currentState = new CurrentState(moveSideWay);
			nav.enabled = true;
			// One marker object is created once and reused for every later sidestep.
			if(sidepos == null)
				sidepos = new GameObject ("sidePos");
			Vector3 pos ;
			// Random.Range(1,101) gives 1–100, so each side has even odds. The offset is 10–19
			// units, since the integer upper bound is excluded.
			if(Random.Range(1,101)<=50){
				pos = myTransform.position + myTransform.right * Random.Range(10,20);
				isMovingRightSide = true;
			}else{
				pos = myTransform.position +  -myTransform.right * Random.Range(10,20);
				isMovingRightSide = false;
			}
			// The target keeps the enemy's own height so the distance checks in moveSideWay
			// measure only sideways travel.
			pos.y = myTransform.position.y;
			sidepos.transform.position = pos;
			// An earlier sidestep's timer is stopped, so only this one's timer ends it.
			if(sideMoveTimer != null)
				StopCoroutine(sideMoveTimer);
			sideMoveTimer = StartCoroutine (sideMoveDelay());
			break;
		}
	}
	
	/// <summary>
	/// Stores the value unclamped and mirrors it on the life bar. Any call, including one with
	/// unchanged life, can count the player's first strike while isFirstStrike is 0.
	/// </summary>
	private void setLife(float val){
		life = val;
		lifeBar.Life = life;
		if(PlayerController.SharedInstance.isFirstStrike == 0){
			PlayerController.SharedInstance.isFirstStrike = 1;
			PlayerController.SharedInstance.totalFirstStrikeHits ++;
			PlayerController.SharedInstance.StartCoroutine(PlayerController.SharedInstance.resetSpecialTextFlags());
		}
		// Each call made during a combo shot at zero or lower life counts another death blow.
		if(PlayerController.SharedInstance.isPlayingComboShot &&  life <= 0){
			PlayerController.SharedInstance.isDeathBlow = true;
			PlayerController.SharedInstance.totalDeathBlowHits ++;
			PlayerController.SharedInstance.StartCoroutine(PlayerController.SharedInstance.resetSpecialTextFlags());
		}
		// Shows the endless-mode counter only once per enemy, however many times life is set at or
		// below zero.
		if(life <= 0 && !isEnemyCalculated){
			isEnemyCalculated = true;
			if(PlayerController.SharedInstance.isplayingEndlessMode)
				EnemyManager.SharedInstance.enemyNumberFlow.gameObject.SetActive(true);
		}
	}
	
	
	
	/// <summary>
	/// Parsed as target == null || (isAttacking &amp;&amp; endless mode), so in endless mode no
	/// enemy counts as in range while the player attacks. The range check is strictly less than
	/// attackDistance.
	/// </summary>
	protected bool isplayerInHitRange() {
		if(target == null || PlayerController.SharedInstance.isAttacking && PlayerController.SharedInstance.isplayingEndlessMode)
			return false;
		return Vector3.Distance(myTransform.position, target.position) < attackDistance;
	}
	
	void OnTriggerEnter(Collider other){		
		// An unselected enemy outside the room touched by a player who is not within reach makes
		// the manager wake enemies near the player. An enemy with a spawn point that reaches a
		// room door is marked outside, counted, and sent to its spawn point.
		if(!isSelectedToAttack && other.CompareTag("Player") && !isplayerInHitRange() && isOutSideRoom){
			EnemyManager.SharedInstance.activateThreeEnemiesNearToPlayer();
		}else if(other.CompareTag("roomDoor") && !isOutSideRoom && spawnIndex != -1){
			isOutSideRoom = true;
			EnemyManager.SharedInstance.enemyOutsideRoom ++;
			setCurrentStateTo(ENEMY_FIGHT_STATES.MOVE_TO_SPAWN_POINT);
		}
	}
	
	/// <summary>
	/// Fills attackRange for idle's attack and sidestep rolls.
	/// </summary>
	private void setAttackRange(){
		attackRange = Random.Range(0,100);
	}
	
	/// <summary>
	/// Replays idle each frame. Unselected or paused enemies stay put. A selected enemy far from
	/// the player chases; one in reach attacks when attackRange ≤ 50; one the player is not hitting
	/// may sidestep when attackRange ≤ 20 while the player attacks.
	/// </summary>
	private void idle(){
		asm.ChangeState ("idle");
		asm.graph.ControlParams["idle_speed"] = 1f;
		if(!isSelectedToAttack || GameManager.SharedInstance.isGamePause){
			if(spawnIndex == -1)
				nav.enabled = false;
			return;	
		}
		float dist = Vector3.Distance(myTransform.position, target.position);
		nav.enabled = false;
		if(dist >= attackDistance && isSelectedToAttack){
			setCurrentStateTo(ENEMY_FIGHT_STATES.MOVE);
		}else if(isplayerInHitRange() && attackRange <= 50){
			// For example, attackRange 37 in reach attacks; zeroing it keeps the next idle frame
			// on the attack roll until the 0.2 s reroll.
			attackRange = 0;
			attack();
		}else if(PlayerController.SharedInstance.isAttacking && this != PlayerController.SharedInstance.EnemySelectedToHit && attackRange <= 20){
			// Setting 100 blocks both rolls until setAttackRange rerolls.
			attackRange = 100;
			setCurrentStateTo(ENEMY_FIGHT_STATES.MOVE_SIDEWAYS);
		}
	}
	
	public void attack (){
		// Another enemy's attack is in progress, so this one only returns to idle.
		if(EnemyManager.SharedInstance.isEnemyAttacking){
			setCurrentStateTo(ENEMY_FIGHT_STATES.IDLE);
			return;
		}
		int rand = Random.Range(0,100);
		// rand is 0–99. 0–35 gives a left punch, 36–70 a right punch, 71–95 a punch-kick; 96–99
		// attacks not, and leaves the turn free.
		EnemyManager.SharedInstance.isEnemyAttacking = rand <= 95;
		nav.enabled = false;
		if(rand <= 35){
			setCurrentStateTo(ENEMY_FIGHT_STATES.LEFTPUNCH);
		}else if(rand <= 70){
			setCurrentStateTo(ENEMY_FIGHT_STATES.RIGHTPUNCH);
		}else if(rand <= 95){
			setCurrentStateTo(ENEMY_FIGHT_STATES.PUNCH_KICK);
		}
	}
	
	/// <summary>
	/// Holds moveRange at 100, which setMoveRange leaves alone, then rerolls it after 7 s.
	/// </summary>
	private IEnumerator activateThirdEnemy(){
		moveRange = 100;
		yield return new WaitForSeconds(7f);
		moveRange = Random.Range(0,100) ;
	}
	
	public int attackRange;
	public int moveRange;
	private void setMoveRange(){
		// 100 is activateThirdEnemy's 7 s hold; its own reroll ends it.
		if(moveRange != 100)
			moveRange = Random.Range(0,100) ;
	}
	
	public float minDistToWalk;
	public float minDistToRun;
	private RaycastHit hit;
	public LayerMask layerMask ;
	
	/// <summary>
	/// Chooses by distance: close to a player who is not moving gives idle; closer than
	/// minDistToWalk with something not tagged Player within 0.7 ahead of punchHitPos gives a
	/// sidestep; beyond minDistToRun or with the player moving gives a run; anything else walks.
	/// </summary>
	void move () {
		if(!isSelectedToAttack || GameManager.SharedInstance.isGamePause){
			nav.enabled = false;
			setCurrentStateTo(ENEMY_FIGHT_STATES.IDLE);
			return;
		}
		nav.enabled = true;
		float speed = 1f;
		float dist = Vector3.Distance (myTransform.position, target.position) ;
		if(dist < attackDistance && PlayerController.SharedInstance.currentState != PLAYER_STATES.MOVE ){
			setCurrentStateTo(ENEMY_FIGHT_STATES.IDLE);
		}else if (dist < minDistToWalk && Physics.Raycast(punchHitPos.position,myTransform.forward, out hit,0.7f,layerMask) && !hit.transform.CompareTag("Player")) {
			setCurrentStateTo(ENEMY_FIGHT_STATES.MOVE_SIDEWAYS);
		} else if (dist > minDistToRun || PlayerController.SharedInstance.currentState == PLAYER_STATES.MOVE) {
			asm.ControlWeights ["ctrl_move"] = Util.CrossFadeDown(asm.ControlWeights ["ctrl_move"], 0.2f);
			speed = runSpeed;
			asm.graph.ControlParams ["move_speed"] = 1.5f;
			asm.ChangeState ("move");
		}	else {
			asm.ControlWeights ["ctrl_move"] = Util.CrossFadeUp(asm.ControlWeights ["ctrl_move"], 0.2f);
			speed = walkSpeed;
			asm.graph.ControlParams ["move_speed"] = 1f;
			asm.ChangeState ("move");
		}
		// speed stays at 1 when one of the first two branches changed state this frame.
		nav.speed = speed;
		// A walking, non-running player in reach is attacked even while the enemy is still in the
		// move state.
		if (PlayerController.SharedInstance.currentState == PLAYER_STATES.MOVE && ! PlayerController.SharedInstance.isPlayerRunning && isplayerInHitRange()) {				
			attack ();
		}
	} 
	
	/// <summary>
	/// Walks to the spawn point. It switches to chasing once selected and at least attackDistance
	/// away while the player is not attacking, and it idles inside the agent's stopping distance.
	/// </summary>
	void moveToSpawnPoint () {
		float speed = 1f;
		float dist = Vector3.Distance (myTransform.position, EnemyManager.SharedInstance.spawnPoints[spawnIndex].position) ;
		if(enemySelectedId >= 4)
			myTransform.LookAt(nav.destination);
		if(dist >= attackDistance && !PlayerController.SharedInstance.isAttacking && isSelectedToAttack){
			setCurrentStateTo(ENEMY_FIGHT_STATES.MOVE);
		}else if(dist < nav.stoppingDistance){
			setCurrentStateTo(ENEMY_FIGHT_STATES.IDLE);
		}else {
			asm.ControlWeights ["ctrl_move"] = Util.CrossFadeUp(asm.ControlWeights ["ctrl_move"], 0.3f);
			speed = walkSpeed;
			asm.graph.ControlParams ["move_speed"] = 1f;
			asm.ChangeState ("move");
		}
		nav.speed = speed;
	}
	
	public float walkSpeed = 5f;
	public float runSpeed = 30f;
	/// <summary>
	/// sideSpeed is the animation speed of the side-walk clips; sideWalkSpeed is the agent's speed.
	/// </summary>
	public float sideSpeed = 1f;
	public float sideWalkSpeed = 8f;
	
	public bool isMovingRightSide;
	/// <summary>
	/// True for 3–5 s after a sidestep starts; moveSideWay ends the sidestep when it turns false.
	/// </summary>
	bool isMoveSideWay;
	Coroutine sideMoveTimer;
	
	private IEnumerator sideMoveDelay () {
		isMoveSideWay = true;
		yield return new WaitForSeconds (Random.Range (3f, 5f));
		isMoveSideWay = false;
	}
	
	public GameObject sidepos;
	
	/// <summary>
	/// The sidestep ends when its timer lapses, the marker is within 0.5 units, the agent arrives,
	/// a wall is ahead, or the enemy is inside the room.
	/// </summary>
	void moveSideWay () {
		if (isMovingRightSide) {
			asm.ChangeState ("rightWalk");
			asm.graph.ControlParams ["rightWalk_speed"] = sideSpeed;
		} else {
			asm.ChangeState ("leftWalk");
			asm.graph.ControlParams ["leftWalk_speed"] = sideSpeed;
		}
		nav.enabled = true;
		
		nav.SetDestination (sidepos.transform.position);
		nav.speed = sideWalkSpeed;
		float dist = Vector3.Distance (myTransform.position, sidepos.transform.position);

		if (!isMoveSideWay || dist <= 0.5f || nav.remainingDistance <= nav.stoppingDistance || isNearToWall || !isOutSideRoom) {				
			setCurrentStateTo (ENEMY_FIGHT_STATES.IDLE);
		}

	}
	
	/// <summary>
	/// The hit lands at 0.351 of the clip if the player is in reach and not attacking, and the
	/// effect and sound follow at 0.397. From 0.97 the state ends if a hit landed or the player is
	/// out of reach; otherwise it holds there.
	/// </summary>
	private void leftPunch(){		
		asm.ChangeState ("leftpunch");
		float normTime = animation_Child ["leftpunch"].normalizedTime;
		if (hitEffectCount == 0 && isplayerInHitRange () && normTime >= .351f && !PlayerController.SharedInstance.isAttacking) {
			hitEffectCount = 1;
			// player Hurt
			PlayerController.SharedInstance.setCurrentStateTo (PLAYER_STATES.HURT);
			PlayerController.SharedInstance.EnemySelectedToHit = this;
		}
		
		if (hitEffectCount == 1 && normTime >= .397f) {
			hitEffectCount = 2;
			EffectManager.SharedInstance.playEnemyPunchEffect(PlayerController.SharedInstance.faceHitPos.position);
			MySound.playSound(SOUND_CLIP.ENEMY_HIT_1, leftPunchPos);
		}
		
		if (normTime >= .97f) {
			if (hitEffectCount != 0 || (!isplayerInHitRange () && hitEffectCount == 0)) {
				// Pinning the clip at 0.97 keeps the pose at the end while the state leaves.
				animation_Child ["leftpunch"].normalizedTime = .97f;
				
				EnemyManager.SharedInstance.isEnemyAttacking = false;
				setCurrentStateTo (ENEMY_FIGHT_STATES.IDLE);
			}
		} 
	}
	
	private void rightPunch(){
				
		asm.ChangeState ("rightpunch");
		
		float normTime = animation_Child ["rightpunch"].normalizedTime;
		
		// Same timing scheme as leftPunch, with the hit at 0.38 of the clip.
		if (hitEffectCount == 0 && isplayerInHitRange () && normTime >= .38f && !PlayerController.SharedInstance.isAttacking)  {
			hitEffectCount = 1;
			// player Hurt
			PlayerController.SharedInstance.setCurrentStateTo (PLAYER_STATES.HURT);
			PlayerController.SharedInstance.EnemySelectedToHit = this;
		} 
		// The effect plays only while the player is still in the hurt state, so a player who has
		// already left it gets no punch effect.
		if (normTime >= .392f && hitEffectCount == 1 && PlayerController.SharedInstance.currentState == PLAYER_STATES.HURT) {
			EffectManager.SharedInstance.playEnemyPunchEffect (PlayerController.SharedInstance.faceHitPos.position);
			MySound.playSound (SOUND_CLIP.ENEMY_HIT_2, leftPunchPos);
			hitEffectCount = 2;
		}
		
		if (normTime >= .97f) {
			if (hitEffectCount != 0 || (!isplayerInHitRange () && hitEffectCount == 0)) {
				animation_Child ["rightpunch"].normalizedTime = .97f;
				
				EnemyManager.SharedInstance.isEnemyAttacking = false;
				setCurrentStateTo (ENEMY_FIGHT_STATES.IDLE);
			}
		}	
	}
	
	private void doublePunch(){		
		asm.ChangeState ("double_punch");
		
		float normTime = animation_Child ["double_punch"].normalizedTime;
		
		// The player is hurt on the first frame in reach, with no time threshold. The two impact
		// effects follow at 0.369 and 0.636 of the clip, and each needs the player still in reach.
		if (hitEffectCount == 0  && isplayerInHitRange() && !PlayerController.SharedInstance.isAttacking) {
			hitEffectCount = 1;
			PlayerController.SharedInstance.setCurrentStateTo (PLAYER_STATES.DOUBLE_PUNCH_HURT);
			PlayerController.SharedInstance.EnemySelectedToHit = this;
		}
		
		if (normTime >= .369f && hitEffectCount == 1 && isplayerInHitRange()) {
			EffectManager.SharedInstance.playEnemyPunchEffect(PlayerController.SharedInstance.faceHitPos.position);
			MySound.playSound(SOUND_CLIP.ENEMY_HIT_2, leftPunchPos);
			hitEffectCount = 2;
		} else if (normTime >= .636f	&& hitEffectCount == 2 && isplayerInHitRange() ) {
			EffectManager.SharedInstance.playEnemyPunchEffect(PlayerController.SharedInstance.faceHitPos.position);
			MySound.playSound(SOUND_CLIP.ENEMY_HIT_2, rightPunchPos);
			hitEffectCount = 3;
		}
		
		if (normTime >= .97f) {
			if (hitEffectCount != 0 || (!isplayerInHitRange () && hitEffectCount == 0)) {
				EnemyManager.SharedInstance.isEnemyAttacking = false;
				animation_Child ["double_punch"].normalizedTime = .97f;
				setCurrentStateTo (ENEMY_FIGHT_STATES.IDLE);
			}
		}
	}
	
	private void punchkick(){
		
		asm.ChangeState ("punchandkick");
		
		float normTime = animation_Child ["punchandkick"].normalizedTime;
		
		// Two strikes, a punch at 0.2 and a kick at 0.55 of the clip, both gated on reach and on
		// the player not attacking; the state exits at 0.95.
		if (hitEffectCount != 2 && isplayerInHitRange() && !PlayerController.SharedInstance.isAttacking) {
			if (hitEffectCount == 0 && normTime >= 0.2f) {
				EffectManager.SharedInstance.playEnemyPunchEffect (PlayerController.SharedInstance.faceHitPos.position);
				MySound.playSound (SOUND_CLIP.ENEMY_HIT_4, rightPunchPos);
				PlayerController.SharedInstance.setCurrentStateTo (PLAYER_STATES.HURT);
				hitEffectCount = 1;
			} else if(hitEffectCount == 1 && normTime >= 0.55f){
				hitEffectCount = 2;
				EffectManager.SharedInstance.playEnemyPunchEffect (rightKickPos.position);
				MySound.playSound (SOUND_CLIP.ENEMY_HIT_5, rightKickPos);
				PlayerController.SharedInstance.setCurrentStateTo (PLAYER_STATES.KICK_HURT);
			}
			PlayerController.SharedInstance.EnemySelectedToHit = this;
		} 
		
		if (normTime >= .95f) {
			if (hitEffectCount != 0 || (!isplayerInHitRange () && hitEffectCount == 0)) {
				animation_Child ["punchandkick"].normalizedTime = .95f;
				
				EnemyManager.SharedInstance.isEnemyAttacking = false;
				setCurrentStateTo (ENEMY_FIGHT_STATES.IDLE);
			}
		}
		
	}
	
	private void roundKick(){
		
		asm.ChangeState ("round_kick");
		
		float normTime = animation_Child ["round_kick"].normalizedTime;
		
		// A single kick at 0.343 of the clip, which lands even while the player is attacking; the
		// state exits at 0.99.
		if (hitEffectCount != 1 && isplayerInHitRange()) {
			PlayerController.SharedInstance.EnemySelectedToHit = this;
			if (hitEffectCount == 0 && normTime >= 0.343f) {
				EffectManager.SharedInstance.playEnemyPunchEffect (PlayerController.SharedInstance.faceHitPos.position);
				MySound.playSound (SOUND_CLIP.ENEMY_HIT_4, rightPunchPos);
				PlayerController.SharedInstance.setCurrentStateTo (PLAYER_STATES.KICK_HURT);
				hitEffectCount = 1;
			}
		} 
		if (normTime >= .99f) {
			if (hitEffectCount != 0 || !isplayerInHitRange ()) {
				EnemyManager.SharedInstance.isEnemyAttacking = false;
				animation_Child ["round_kick"].normalizedTime = .99f;
				setCurrentStateTo (ENEMY_FIGHT_STATES.IDLE);
			}
		}
	}
	
	/// <summary>
	/// Waits for 0.85 to mark the hit as played, then returns to idle from 0.9 only while alive. A
	/// dead enemy stays here until EnemyUpdate forces the fall.
	/// </summary>
	private void hurt(){
		
		asm.ChangeState ("hurt");
		
		float normTime = animation_Child ["hurt"].normalizedTime;
		if (hitEffectCount == 0 && normTime >= .85f) {
			hitEffectCount = 1;
		} 
		if (normTime >= .9f && hitEffectCount != 0 && life > 0f) {
			EnemyManager.SharedInstance.isEnemyAttacking = false;
			animation_Child ["hurt"].normalizedTime = .9f;
			setCurrentStateTo (ENEMY_FIGHT_STATES.IDLE);
		}
	}
	
	private void kickHurt(){
		
		asm.ChangeState ("kickhurt");
		
		float normTime = animation_Child ["kickhurt"].normalizedTime;
		if (hitEffectCount == 0 && normTime >= .85f) {
			hitEffectCount = 1;
		} 
		if (normTime >= .9f && hitEffectCount != 0 && life > 0f) {
			animation_Child ["kickhurt"].normalizedTime = .9f;
			EnemyManager.SharedInstance.isEnemyAttacking = false;
			setCurrentStateTo (ENEMY_FIGHT_STATES.IDLE);
		}
	}
	
	private void frontKickHurt(){
				
		float normTime = animation_Child ["frontkickhurt"].normalizedTime;
		
		// The clip is rewound on entry, so the state leaves at 0.8 of it.
		if (normTime >= .8f && life > 0f) {
			EnemyManager.SharedInstance.isEnemyAttacking = false;
			setCurrentStateTo (ENEMY_FIGHT_STATES.IDLE);
		}
	}
	
	/// <summary>
	/// Moves the controller by the root motion every frame and raises the clip speed to 1.6 over
	/// the entry value of 0.8.
	/// </summary>
	private void flyingJumpKickHurt(){
		asm.ChangeState ("Flying_jump_Kick_hurt");
		result = asm.GetRootMotion();
		if (result != null)
		{
			EnemyCharController.Move (result.GlobalTranslation);
		}
		asm.graph.ControlParams["Flying_jump_Kick_hurt_speed"] = 1.6f;
		
		float normTime = animation_Child ["Flying_jump_Kick_hurt"].normalizedTime;
		
		// Dust plays once, at 0.442 of the clip.
		if (hitEffectCount == 0 && normTime >= .442f) {
			EffectManager.SharedInstance.playEnemyDustEffect(Root.position);
			hitEffectCount = 1;
		}
		
		// Between 0.89 and 1.0 of the clip, the enemy is shut down for good: the agent,
		// controller, state machine, this script and the trigger collider are all switched off.
		if (normTime >= .89f && normTime <= 1f) {
			EnemyManager.SharedInstance.isEnemyAttacking = false;
			nav.enabled = false;
			target = null ;
			asm.Target.animation.Stop ();
			EnemyManager.SharedInstance.activateThreeEnemiesNearToPlayer();
			EnemyCharController.enabled = false;
			GetComponent<AnimationStateMachine> ().enabled = false;
			enabled = false;
			myTransform.GetComponent<SphereCollider>().enabled = false;
		} 
	}
	
	private void punchKickHurt(){
		asm.ChangeState ("punchKick_Hurt");
		
		float normTime = animation_Child ["punchKick_Hurt"].normalizedTime;
		asm.RootMotionMode = AnimationStateMachine.RootMotionModeType.Manual;
		if (normTime >= .91f)
		{
			EnemyManager.SharedInstance.isEnemyAttacking = false;
			animation_Child ["punchKick_Hurt"].normalizedTime = .91f;
			setCurrentStateTo (ENEMY_FIGHT_STATES.IDLE);
		}
	}
	
	/// <summary>
	/// Once 0.9 of the death clip is reached, the pose is held, the next enemies are woken, and the
	/// controller, state machine and this script are switched off.
	/// </summary>
	private void death (){
		if (isDead) {
			float normtime = animation_Child ["death"].normalizedTime;
			if (normtime >= .90f) {
				animation_Child ["death"].normalizedTime = .90f;
				EnemyManager.SharedInstance.activateThreeEnemiesNearToPlayer();
				GetComponent<AnimationStateMachine> ().enabled = false;
				EnemyCharController.enabled = false;
				enabled = false;
				EnemyManager.SharedInstance.isEnemyAttacking = false;
			} 
		}
	}
	
	/// <summary>
	/// isGetUP moves from -1 (no wait started) to 0 (waiting) and then to 1 (ready) after 0.5 s;
	/// the fall states poll it to start a get-up.
	/// </summary>
	private IEnumerator getUpDelay () {
		isGetUP = 0;
		isReadyToAttack = false;
		yield return new  WaitForSeconds(.5f);
		isGetUP = 1;
	}
	
	/// <summary>
	/// Leaves for idle from 0.9 of the clip and makes the enemy ready to attack again.
	/// </summary>
	private void backGetUp(){
		asm.ChangeState ("back_getup");
		
		float normTime = animation_Child ["back_getup"].normalizedTime;
		
		if (normTime >= .90f) {
			EnemyManager.SharedInstance.isEnemyAttacking = false;
			animation_Child ["back_getup"].normalizedTime = .9f;
			isReadyToAttack = true;
			setCurrentStateTo (ENEMY_FIGHT_STATES.IDLE);
		}
	}
	
	private void frontGetUp(){
		asm.ChangeState ("front_getup");
		
		float normTime = animation_Child ["front_getup"].normalizedTime;
		
		if (normTime >= .90f) {
			EnemyManager.SharedInstance.isEnemyAttacking = false;
			animation_Child ["front_getup"].normalizedTime = .9f;
			isReadyToAttack = true;
			setCurrentStateTo (ENEMY_FIGHT_STATES.IDLE);
		}
	}
	
	/// <summary>
	/// Same two-step exit as hurt, but life is never reduced in this state.
	/// </summary>
	private void block(){
		asm.ChangeState ("block");
		
		float normTime = animation_Child ["block"].normalizedTime;
		
		if (hitEffectCount == 0 && normTime >= .85f) {
			hitEffectCount = 1;
		} 
		if (normTime >= .9f && hitEffectCount != 0 && life > 0f) {
			EnemyManager.SharedInstance.isEnemyAttacking = false;
			animation_Child ["block"].normalizedTime = .9f;
			setCurrentStateTo (ENEMY_FIGHT_STATES.IDLE);
		}
	}
	
	/// <summary>
	/// Follows the knockback with root motion. Dust plays at 0.75 of the clip. From 0.85 the body
	/// is moved onto GlobalRoot and the death sound plays once.
	/// </summary>
	private void comboHurt(){
		asm.ChangeState ("combo_hurt");
		result = asm.GetRootMotion();
		if (result != null)
		{
			EnemyCharController.Move (result.GlobalTranslation);
		}
		float normTime = animation_Child ["combo_hurt"].normalizedTime;
		
		if (hitEffectCount == 0 && normTime >= .75f) {
			EffectManager.SharedInstance.playEnemyDustEffect(Root.position);
			hitEffectCount = 1;
		}
		if (normTime >= .85f) {	
			myTransform.position = new Vector3(GlobalRoot.position.x,-.12f,GlobalRoot.position.z);
			if(hitEffectCount == 1){
				MySound.playSound(SOUND_CLIP.ENEMY_DIE, rightPunchPos);
				hitEffectCount = 2;
			}
			// A dead enemy goes to DEATH. A live one is held at 0.95, which stays above 0.85 so
			// this branch repeats each frame, and gets up 0.5 s later through FRONT_GETUP.
			if(isDead){
				setLife(0f);
				setCurrentStateTo (ENEMY_FIGHT_STATES.DEATH);		
			}else{
				animation_Child ["combo_hurt"].normalizedTime = .95f;
				if(isGetUP == -1){
					StartCoroutine (getUpDelay());
				}
				if(isGetUP == 1){
					setCurrentStateTo (ENEMY_FIGHT_STATES.FRONT_GETUP);	
				}
			}
		}
	}
	
	/// <summary>
	/// Dust plays at 0.35 of the clip. From 0.9 to 1.0 a dead enemy shuts down; a live one holds at
	/// 0.95 and gets up after getUpDelay through BACK_GETUP.
	/// </summary>
	private void comboKickFall(){
		
		asm.ChangeState ("combo_kick_fall");
		
		float normTime = animation_Child ["combo_kick_fall"].normalizedTime;
		
		if (hitEffectCount == 0 && normTime >= .35f) {
			EffectManager.SharedInstance.playEnemyDustEffect(Root.position);
			hitEffectCount = 1;
		}
		if (normTime >= .9f && normTime <= 1f) {
			EnemyManager.SharedInstance.isEnemyAttacking = false;
			if(isDead){
				setLife(0f);
				asm.Target.animation.Stop();
				EnemyManager.SharedInstance.activateThreeEnemiesNearToPlayer();
				GetComponent<AnimationStateMachine> ().enabled = false;
				EnemyCharController.enabled = false;
				enabled = false;
			}else{				
				animation_Child["combo_kick_fall"].normalizedTime = .95f;
				if(isGetUP == -1){
					StartCoroutine (getUpDelay());
				}
				if(isGetUP == 1){
					setCurrentStateTo (ENEMY_FIGHT_STATES.BACK_GETUP);	
				}
			}
		}
	}
	
	private int isGetUP = -1;	
	
	private float tempLife;
	
	/// <summary>
	/// Life drains in step with the clip. For example, tempLife 40 at normalized time 0.5 gives 20.
	/// </summary>
	private void comboGrabHurt(){
		isAttack = true;
		asm.ChangeState ("combo_grab_hurt");
		
		asm.graph.ControlParams["combo_grab_hurt_speed"] = 1.3f;
		
		float normTime = asm.Target.animation["combo_grab_hurt"].normalizedTime;
		
		setLife(tempLife - (tempLife * normTime));
		
		if (hitEffectCount == 0 && normTime >= .629f) {
			hitEffectCount = 1;			
			MySound.playSound(SOUND_CLIP.ENEMY_DIE, myTransform);
		}
		if(hitEffectCount == 1 && normTime >= 0.727f){
			EffectManager.SharedInstance.playEnemyDustEffect(Root.position);
			hitEffectCount = 2;
		}
		// The window from 0.89 to 0.99 shuts the enemy down and sets life to 0.
		if (normTime >= .89f && normTime <= .99f) {
			setLife(0f);
			asm.Target.animation.Stop();
			EnemyManager.SharedInstance.activateThreeEnemiesNearToPlayer();
			GetComponent<AnimationStateMachine> ().enabled = false;
			EnemyCharController.enabled = false;
			enabled = false;
			EnemyManager.SharedInstance.isEnemyAttacking = false;
		}
	}
	
	/// <summary>
	/// Drains life from tempLife like comboGrabHurt. hitEffectCount walks through seven steps, so
	/// each effect and time-scale change happens once per entry.
	/// </summary>
	private void comboPunchHurt(){
		isAttack = true;
		asm.ChangeState ("combo_punch_hurt");
		asm.graph.ControlParams["combo_punch_hurt_speed"] = 1.2f;
		
		float normTime = asm.Target.animation["combo_punch_hurt"].normalizedTime;
		setLife(tempLife - (tempLife * normTime));
		if (hitEffectCount == 0 && normTime >= .143f) {
			hitEffectCount = 1;
			// Time.timeScale is global, so the whole game runs at quarter speed from 0.143 to
			// 0.283 and again from 0.401 to 0.532 of the clip.
			Time.timeScale = .25f;
			Instantiate(EnemyManager.SharedInstance.bloodSplashEffect, punchHitPos.position, Quaternion.identity);
		}
		
		if(hitEffectCount == 1 && normTime >= 0.283f){
			EffectManager.SharedInstance.playEnemyDustEffect(Root.position);
			Time.timeScale = 1f;
			hitEffectCount = 2;
		}
		
		if(hitEffectCount == 2 && normTime >= 0.399f){
			EffectManager.SharedInstance.playEnemyDustEffect(Root.position);
			hitEffectCount = 3;
		}
		
		if(hitEffectCount == 3 && normTime >= 0.401f){
			hitEffectCount = 4;
			Time.timeScale = .25f;
		}
		
		if(hitEffectCount == 4 && normTime >= 0.532f){
			hitEffectCount =5;
			Time.timeScale = 1f;
		}
		
		if(hitEffectCount == 5 && normTime >= 0.781f){
			EffectManager.SharedInstance.playEnemyDustEffect(Root.position);
			hitEffectCount = 6;
		}
		
		// Requires step 6, so the shutdown runs only after every earlier step has fired.
		if (normTime >= .98f && hitEffectCount == 6) {
			EnemyManager.SharedInstance.isEnemyAttacking = false;
			hitEffectCount = 7;
			setLife(0f);
			asm.Target.animation.Stop();
			EnemyManager.SharedInstance.activateThreeEnemiesNearToPlayer();
			GetComponent<AnimationStateMachine> ().enabled = false;
			EnemyCharController.enabled = false;
			enabled = false;
		}
	}
	
	public LayerMask WallLayerMask;
	public bool isNearToWall;
	/// <summary>
	/// Casts a sphere of the controller's radius 2 units forward against WallLayerMask. Outside the
	/// movement states a hit pushes the body out by the unit-length wall normal each frame.
	/// isNearToWall is what moveSideWay reads to cut a sidestep short.
	/// </summary>
	void checkForWallCollision () {
		
		Vector3 pos = transform.position;
		// Writes the same hit field that move's obstacle ray uses.
		if (Physics.SphereCast (pos, EnemyCharController.radius, transform.forward, out hit, 2f, WallLayerMask)) {
			if(currentState != ENEMY_FIGHT_STATES.MOVE && currentState != ENEMY_FIGHT_STATES.MOVE_SIDEWAYS && currentState != ENEMY_FIGHT_STATES.MOVE_TO_SPAWN_POINT){
				asm.rmSetup.pelvis = Root;
				myTransform.position += hit.normal;
			}
			isNearToWall = true;
			
		} else {
			isNearToWall = false;
			
		}
	}
}
