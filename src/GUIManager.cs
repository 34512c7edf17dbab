using UnityEngine;

/// <summary>
/// Added by GameManager.Awake to its own object: draws the current state's screen each OnGUI and
/// turns the device's back key (Escape) into gui.isBackKeyPressed for the states to read.
/// </summary>
public class GUIManager : MonoBehaviour {

	void Update ()
	{
		// Held for this frame only, so a press that no screen takes (as while loading) is dropped.
		gui.isBackKeyPressed = Input.GetKeyDown(KeyCode.Escape);
	}

	void OnGUI ()
	{
		gui.setGUIScale();
		// No state is set before GameManager.Start has run.
		if(GameManager.SharedInstance._currentState != null){
			GameManager.SharedInstance._currentState();
		}
	}
}
