/// <summary>
/// Four movement directions, plus NoDirection for when there is none.
/// </summary>
public enum Direction
{
	Down,
	Right,
	Up,
	Left,
	NoDirection
}
