using UnityEngine;
using System.Collections;

/// <summary>
/// A pooled traffic vehicle; PatternManager sets the lane it is placed in.
/// </summary>
public class CarScript : MonoBehaviour 
{
	public int LaneIndex;
	public Renderer carRenderer;

	public void startBlinking()
	{
		StartCoroutine(Blink(1.2f));
	}
	
	/// <summary>
	/// Flickers the car every 0.03 s for about 1.2 s, then parks it at x 1000, off the track, as
	/// RampScript does.
	/// </summary>
	IEnumerator Blink(float waitTime)
	{
		float endTime = Time.time + waitTime;
		
		while (Time.time < endTime)
		{
			carRenderer.enabled = false;
			yield return new WaitForSeconds(0.03f);
			carRenderer.enabled = true;
			yield return new WaitForSeconds(0.03f);
		}
		
		transform.position = new Vector3(1000f, transform.position.y, transform.position.z);
	}
}
