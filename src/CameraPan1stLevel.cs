using UnityEngine;
using System.Collections;

/// <summary>
/// The switch that shows the objective: the main camera pans to it, waits and pans back. While
/// Salman stands at the switch isButtonSwitch is up.
/// </summary>
public class CameraPan1stLevel : MonoBehaviour {

	#region Singleton
	public static CameraPan1stLevel SharedInstance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(CameraPan1stLevel)) as CameraPan1stLevel;
			}
			return _instance;
		}
	}
	
	private static CameraPan1stLevel _instance = null;
	#endregion

	public Transform objective;
	public float panSpeed = 10f;
	public float holdTime = 1.5f;

	public void setMovingflagTrue()
	{
		StartCoroutine(pan());
	}

	IEnumerator pan()
	{
		Transform cam = Camera.main.transform;
		Vector3 back = cam.position;
		// The objective is framed as Salman is.
		Vector3 to = back + objective.position - Salman.SharedInstance.transform.position;
		yield return StartCoroutine(moveCamera(cam, to));
		yield return new WaitForSeconds(holdTime);
		yield return StartCoroutine(moveCamera(cam, back));
		InGameController.SharedInstance.isObjectiveCameraPanning = false;
	}

	IEnumerator moveCamera(Transform cam, Vector3 to)
	{
		while (cam.position != to)
		{
			cam.position = Vector3.MoveTowards(cam.position, to, panSpeed * Time.deltaTime);
			yield return null;
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player")
			InGameController.SharedInstance.isButtonSwitch = true;
	}

	void OnTriggerExit(Collider other)
	{
		if (other.gameObject.tag == "Player")
			InGameController.SharedInstance.isButtonSwitch = false;
	}
}
