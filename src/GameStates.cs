using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The screen state machine: each GAME_STATE has the GameManager method that draws it, and switching
/// state points GameManager._currentState (which GUIManager calls every OnGUI) at that method.
/// </summary>
public static class GameStates {

	public static GAME_STATE currentState;
	public static GAME_STATE previousState;

	static Dictionary<GAME_STATE, GameManager.CurrentState> states = new Dictionary<GAME_STATE, GameManager.CurrentState>();

	public static void RegisterStates(GAME_STATE state, GameManager.CurrentState handler)
	{
		states[state] = handler;
	}

	public static void SetCurrent_State_TO(GAME_STATE state)
	{
		previousState = currentState;
		currentState = state;
		GameManager.SharedInstance._currentState = states[state];
	}
}
