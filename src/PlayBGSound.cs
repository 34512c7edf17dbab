using UnityEngine;

/// <summary>
/// Holds the menu music's source and starts the looping BG music when the menu starts.
/// </summary>
public class PlayBGSound : MonoBehaviour {

	#region Singleton
	public static PlayBGSound SharedInstance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType(typeof(PlayBGSound)) as PlayBGSound;
			}
			return _instance;
		}
	}

	private static PlayBGSound _instance = null;
	#endregion

	public Transform myBGSound;

	void Awake ()
	{
		myBGSound = transform;
	}

	void Start ()
	{
		MySound.playSound(SOUND_CLIP.BG, myBGSound, true);
	}
}
