// Stands in for the session-tracking wrapper, which can't be had here (written from the callers): logs each call, sends nothing.
using UnityEngine;

public class PostURL : MonoBehaviour
{
	public static PostURL SharedInstance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(PostURL)) as PostURL;
				if (_instance == null)
				{
					_instance = new GameObject("PostURL").AddComponent<PostURL>();
					DontDestroyOnLoad(_instance.gameObject);
				}
			}
			return _instance;
		}
	}

	private static PostURL _instance = null;

	public void TrackSession() { Debug.Log("PostURL TrackSession"); }
}
