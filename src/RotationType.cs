/// <summary>
/// Card flips in four directions, turns to or from horizontal, or none.
/// </summary>
public enum RotationType
{
	LeftFlip,
	RightFlip,
	UpFlip,
	DownFlip,
	RotateToHorizontal,
	RotateBackToVertical,
	NoRotation
}
