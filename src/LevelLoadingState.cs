/*
 * On entry this state resets the game image position, hides the logo, shows the in-game UI and end
 * card, and sets the board up for play. Its first tick then hands over to a new InGameState.
 */
using UnityEngine;

public class LevelLoadingState : State
{
	public LevelLoadingState()
	{
	}

	public override void OnStateEnter()
	{
		Singleton<UIManager>.Instance.rawImageOfGame.transform.localPosition = Vector3.zero;
		Singleton<UIManager>.Instance.gameLogo.SetActive(false);
		Singleton<UIManager>.Instance.ShowInGameUI();
		Singleton<GameBoard>.Instance.endCard.gameObject.SetActive(true);
		Singleton<GameBoard>.Instance.SetupBoardForInGame();
		base.OnStateEnter();
	}

	public override void OnStateExit()
	{
		base.OnStateExit();
	}

	public override void Tick()
	{
		// This runs only once, because the switch replaces this state. Setup therefore finishes
		// one frame before play starts.
		GameStateManager.Instance.SetState(new InGameState());
	}
}
