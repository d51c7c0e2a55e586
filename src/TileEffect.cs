/// <summary>
/// Effects a tile can trigger: area entries, ability blocks, switches, pads and grate parts.
/// NoEffect is another name for None.
/// </summary>
public enum TileEffect
{
	None,
	Rotator,
	ClubAreaEnter,
	DiamondAreaEnter,
	SpadeAreaEnter,
	HeartAreaEnter,
	BossAreaEnter,
	NoRedAbilitiesEffect,
	NoWhiteAbilitesEffect,
	Switch,
	PressurePad,
	GratePartTopLeft,
	GratePartTopRight,
	GratePartBottomLeft,
	GratePartBottomRight,
	FireTriggeringPressurePad,
	NoEffect = None
}
