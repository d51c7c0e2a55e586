/// <summary>
/// Sound contexts: the main menu or in game.
/// </summary>
public enum SoundTriggers
{
	MainMenu,
	InGame
}
