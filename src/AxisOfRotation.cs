/// <summary>
/// The three axes, X, Y and Z, that a rotation can use.
/// </summary>
public enum AxisOfRotation
{
	X,
	Y,
	Z
}
