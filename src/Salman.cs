using UnityEngine;
using System.Collections;

/// <summary>
/// The robber. The HUD arrows walk him along x; the table, door and guard triggers he stands in
/// decide what the action button does. The main camera follows him.
/// </summary>
public class Salman : MonoBehaviour {

	#region Singleton
	public static Salman SharedInstance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(Salman)) as Salman;
			}
			return _instance;
		}
	}
	
	private static Salman _instance = null;
	#endregion

	public SALMAN_STATES currentState;
	public float walkSpeed = 3f;
	public float floorHeight = 4f;
	public int currentTableNo = -1;
	public bool[] TablesMoneyEarnedOrNot;
	public bool isEnemyColliding;
	public int currentfloorNo = -1;
	public bool canMoveDown;

	Transform myTransform, cam, currentDoor;
	CharacterController controller;
	GameObject enemy;
	Vector3 camOffset;
	float robTimer;

	void Start()
	{
		myTransform = transform;
		controller = GetComponent<CharacterController>();
		cam = Camera.main.transform;
		camOffset = cam.position - myTransform.position;
		animation.Play("STANDINGIDLE");
	}

	void Update()
	{
		// The punch knocks the guard out once its clip has played.
		if (currentState == SALMAN_STATES.PUNCH && !animation.IsPlaying("PUNCH"))
		{
			enemy.SetActive(false);
			isEnemyColliding = false;
			setCurrentStateTo(SALMAN_STATES.STANDINGIDLE);
		}
	}

	void LateUpdate()
	{
		if (!InGameController.SharedInstance.isObjectiveCameraPanning)
			cam.position = myTransform.position + camOffset;
	}

	public void moveLeft()
	{
		walk(-1);
	}

	public void moveRight()
	{
		walk(1);
	}

	void walk(float dir)
	{
		myTransform.eulerAngles = new Vector3(0, 90 * dir, 0);
		controller.Move(new Vector3(dir * walkSpeed * Time.deltaTime, 0, 0));
		setCurrentStateTo(SALMAN_STATES.SNEAKWALK);
	}

	public void setCurrentStateTo(SALMAN_STATES state)
	{
		if (currentState != state)
		{
			currentState = state;
			animation.CrossFade(state.ToString());
		}
	}

	/// <summary>Faces the table, into the screen.</summary>
	public void turnTheSalman()
	{
		myTransform.eulerAngles = Vector3.zero;
	}

	/// <summary>
	/// Runs each frame the action button is held at a table. The arrows clear isRobProgressBarShow,
	/// so walking away starts the next rob from zero.
	/// </summary>
	public void robTheMoney(float time)
	{
		InGameController ctrl = InGameController.SharedInstance;
		if (!ctrl.isRobProgressBarShow)
		{
			robTimer = 0;
			ctrl.isRobProgressBarShow = true;
		}
		robTimer += Time.deltaTime;
		if (robTimer >= time)
		{
			TablesMoneyEarnedOrNot[currentTableNo - 1] = true;
			ctrl.isRobProgressBarShow = false;
			ctrl.moneyEarned += ctrl.tableMoney;
			int robbed = 0;
			foreach (bool table in TablesMoneyEarnedOrNot)
				if (table) robbed ++;
			ctrl.moneyfillupbarsize = 151f * robbed / TablesMoneyEarnedOrNot.Length;
		}
	}

	/// <summary>The floor of the door he stands at (-1 for none); the upper floor leads down.</summary>
	public void findCurrentDoor()
	{
		if (currentDoor == null)
		{
			currentfloorNo = -1;
		}
		else
		{
			currentfloorNo = Mathf.RoundToInt(currentDoor.position.y / floorHeight);
			canMoveDown = currentfloorNo > 0;
		}
	}

	public void moveDown()
	{
		StartCoroutine(changeFloor(-floorHeight));
	}

	public void moveUp()
	{
		StartCoroutine(changeFloor(floorHeight));
	}

	IEnumerator changeFloor(float height)
	{
		setCurrentStateTo(SALMAN_STATES.ENTERINGDOOR);
		yield return new WaitForSeconds(animation["ENTERINGDOOR"].length);
		controller.Move(new Vector3(0, height, 0));
		setCurrentStateTo(SALMAN_STATES.LEAVINGDOOR);
		yield return new WaitForSeconds(animation["LEAVINGDOOR"].length);
		setCurrentStateTo(SALMAN_STATES.STANDINGIDLE);
		InGameController.SharedInstance.pressBtnOnce = false;
		InGameController.SharedInstance.actionforUpordownPressed = false;
	}

	// Tables are named Table1..TableN.
	void OnTriggerEnter(Collider other)
	{
		switch (other.gameObject.tag)
		{
		case "Table":
			currentTableNo = int.Parse(other.name.Substring(5));
			break;
		case "Door":
			currentDoor = other.transform;
			break;
		case "Guard":
			isEnemyColliding = true;
			enemy = other.gameObject;
			break;
		}
	}

	void OnTriggerExit(Collider other)
	{
		if (other.transform == currentDoor)
			currentDoor = null;
		else if (other.name == "Table" + currentTableNo)
			currentTableNo = -1;
	}
}
