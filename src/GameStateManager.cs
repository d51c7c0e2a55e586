/*
 * A persistent singleton MonoBehaviour that holds the current State and calls its Tick each frame.
 * SetState switches states by calling the old state's OnStateExit before the new state's
 * OnStateEnter.
 */
using System;
using UnityEngine;

public class GameStateManager : MonoBehaviour
{
	private static GameStateManager instance;

	private State currentState;

	public static GameStateManager Instance
	{
		get
		{
			return instance;
		}
	}

	private void Awake()
	{
		// A second manager, such as one in a reloaded scene, destroys itself so that the first
		// instance and its current state survive.
		if (instance != null && instance != this)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
		else
		{
			InitGameStateManager();
			UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
		}
	}

	public void InitGameStateManager()
	{
		instance = this;
	}

	private void Update()
	{
		if (currentState != null)
		{
			currentState.Tick();
		}
	}

	public void SetState(State state)
	{
		print("STATE: " + state.GetType().FullName);
		if (currentState != null)
		{
			currentState.OnStateExit();
		}
		// Assigned before OnStateEnter, so GetState called during the new state's entry already
		// returns that state.
		currentState = state;
		if (currentState != null)
		{
			currentState.OnStateEnter();
		}
	}

	public State GetState()
	{
		return currentState;
	}
}
