/// <summary>
/// Game areas: tutorial, hub, the four suit areas, and boss.
/// </summary>
public enum Areas
{
	Tutorial,
	Hub,
	Club,
	Diamond,
	Spade,
	Heart,
	Boss
}
