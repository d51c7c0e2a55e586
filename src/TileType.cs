/// <summary>
/// Tile roles such as start, end, exit and the area entrances. None and Blocked are other names for
/// Empty.
/// </summary>
public enum TileType
{
	Empty,
	Start,
	Normal,
	End,
	Exit,
	ClubAreaEntrance,
	DiamondAreaEntrance,
	SpadeAreaEntrance,
	HeartAreaEntrance,
	BossAreaEntrance,
	None = Empty,
	Blocked = Empty
}
