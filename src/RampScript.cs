/*
 * Makes a ramp flash and then clears it from the track: the renderer toggles off and on every 0.03
 * s for 1.2 s, about 20 cycles, and the ramp then moves to x 1000.
 */
using UnityEngine;
using System.Collections;

public class RampScript : MonoBehaviour 
{
	public Collider boxCollider ;
	
	Transform myTransform;
	bool isBlinking;
	public MeshRenderer rampRenderer;
	void Start () 
	{
		myTransform = transform;
	}
	
	public void startBlinking()
	{
		StartCoroutine(Blink(1.2f));
	}
	
	IEnumerator Blink(float waitTime)
	{
		isBlinking = true;
		float endTime = Time.time + waitTime;
		
		while (Time.time < endTime)
		{
			rampRenderer.enabled = false;
			yield return new WaitForSeconds(0.03f);
			rampRenderer.enabled =true;
			yield return new WaitForSeconds(0.03f);	
		}
		isBlinking = false;
		
		transform.position = new Vector3(1000f, transform.position.y, transform.position.z) ;
		
	}
}
