using UnityEngine;

public class coins_flotate :MonoBehaviour {

	Vector3 dir ;
	float distance ;
	Vector3 position ;
	bool isCollected = false;
	
	// Update is called once per frame
	void Update () {
		transform.GetChild(0).RotateAround(Vector3.up, 0.05f); //turn at pivot
		
		if (!isCollected)
			return;
		
		transform.position = Vector3.MoveTowards(transform.position, position, Time.deltaTime * 150f);	//moves at about 0.5 sec
		
		if (Vector3.Distance(transform.position, position) <= 0.5) //or OnBecameInvisible, slight faster
			OnBecameInvisible();
	}
	
	public void OnBecameInvisible()	//occurs when camera cannot see the object (.guiText included)
	{
		// Kept alive while its own audio still plays.
		if(isCollected && !audio.isPlaying)
			Destroy (gameObject);
	}
	
	void OnTriggerEnter ( Collider other )
	{
		if ( !isCollected && other.CompareTag( "bike") )
		{
			isCollected = true;
			MySound.playSound(SOUND_CLIP.COIN_COLLECT, transform, false);
			
			//Get the distance from main camera and coin position
			distance = transform.position.z - Camera.main.transform.position.z;
				
			// Screen point in pixels; z is the coin's depth in front of the camera, so the world
			// target keeps that depth.
			position = new Vector3(839.5f, 576.5f, distance);
			position = Camera.main.ScreenToWorldPoint( position );
			
		}
	}
}
