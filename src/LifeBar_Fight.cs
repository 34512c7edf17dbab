using UnityEngine;

/// <summary>
/// An enemy's life bar. Setting Life shows it, the fill scaled to Life out of 100.
/// </summary>
public class LifeBar_Fight : MonoBehaviour {

	public Transform fill;

	public float Life
	{
		set
		{
			gameObject.SetActive(true);
			fill.localScale = new Vector3(Mathf.Clamp01(value / 100f), 1f, 1f);
		}
	}
}
