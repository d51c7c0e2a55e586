using InControl;

public class PlayerActions : PlayerActionSet {
	public PlayerAction MoveLeft;
	public PlayerAction MoveRight;
	public PlayerAction MoveUp;
	public PlayerAction MoveDown;
	public PlayerTwoAxisAction JoyStick_Move;
	public PlayerAction UseSpadeSuitAbility;
	public PlayerAction UseDiamondSuitAbility;
	public PlayerAction UseHeartSuitAbility;
	public PlayerAction UseClubSuitAbility;
	public PlayerAction PauseUnpauseGame;

	public PlayerActions() {
		MoveLeft = CreatePlayerAction("MoveLeft");
		MoveRight = CreatePlayerAction("MoveRight");
		MoveUp = CreatePlayerAction("MoveUp");
		MoveDown = CreatePlayerAction("MoveDown");
		JoyStick_Move = CreateTwoAxisPlayerAction(MoveLeft, MoveRight, MoveDown, MoveUp);

		UseSpadeSuitAbility = CreatePlayerAction("UseSpadeSuitAbility");
		UseClubSuitAbility = CreatePlayerAction("UseClubSuitAbility");
		UseDiamondSuitAbility = CreatePlayerAction("UseDiamondSuitAbility");
		UseHeartSuitAbility = CreatePlayerAction("UseHeartSuitAbility");
		PauseUnpauseGame = CreatePlayerAction("PauseUnpauseGame");

		MoveLeft.ClearBindings();
		MoveLeft.AddDefaultBinding(Key.A);
		MoveLeft.AddDefaultBinding(Key.LeftArrow);
		MoveLeft.AddDefaultBinding(InputControlType.LeftStickLeft);
		MoveLeft.AddDefaultBinding(InputControlType.DPadLeft);

		MoveRight.ClearBindings();
		MoveRight.AddDefaultBinding(Key.D);
		MoveRight.AddDefaultBinding(Key.RightArrow);
		MoveRight.AddDefaultBinding(InputControlType.LeftStickRight);
		MoveRight.AddDefaultBinding(InputControlType.DPadRight);

		MoveUp.ClearBindings();
		MoveUp.AddDefaultBinding(Key.W);
		MoveUp.AddDefaultBinding(Key.UpArrow);
		MoveUp.AddDefaultBinding(InputControlType.LeftStickUp);
		MoveUp.AddDefaultBinding(InputControlType.DPadUp);

		MoveDown.ClearBindings();
		MoveDown.AddDefaultBinding(Key.S);
		MoveDown.AddDefaultBinding(Key.DownArrow);
		MoveDown.AddDefaultBinding(InputControlType.LeftStickDown);
		MoveDown.AddDefaultBinding(InputControlType.DPadDown);

		UseDiamondSuitAbility.ClearBindings();
		UseDiamondSuitAbility.AddDefaultBinding(Key.LeftShift);
		UseDiamondSuitAbility.AddDefaultBinding(InputControlType.Action1);
		UseDiamondSuitAbility.AddDefaultBinding(InputControlType.LeftTrigger);
		
		UseSpadeSuitAbility.ClearBindings();
		UseSpadeSuitAbility.AddDefaultBinding(Key.Space);
		UseSpadeSuitAbility.AddDefaultBinding(InputControlType.Action2);
		UseSpadeSuitAbility.AddDefaultBinding(InputControlType.RightTrigger);
		
		UseClubSuitAbility.ClearBindings();
		UseClubSuitAbility.AddDefaultBinding(Key.Q);
		UseClubSuitAbility.AddDefaultBinding(InputControlType.Action3);

		UseHeartSuitAbility.ClearBindings();
		UseHeartSuitAbility.AddDefaultBinding(Key.E);
		UseHeartSuitAbility.AddDefaultBinding(InputControlType.Action4);
		
		PauseUnpauseGame.ClearBindings();
		PauseUnpauseGame.AddDefaultBinding(Key.Escape);
		PauseUnpauseGame.AddDefaultBinding(InputControlType.Command);
		PauseUnpauseGame.AddDefaultBinding(InputControlType.Start);
		
		PauseUnpauseGame.AddDefaultBinding(InputControlType.Select);
		
		PauseUnpauseGame.AddDefaultBinding(InputControlType.Plus);
		PauseUnpauseGame.AddDefaultBinding(InputControlType.Share);
		PauseUnpauseGame.AddDefaultBinding(InputControlType.Options);
		PauseUnpauseGame.AddDefaultBinding(InputControlType.Share);
	}
}
