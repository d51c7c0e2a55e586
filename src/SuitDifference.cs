/// <summary>
/// Suit changes a card can get, to any one suit, or none.
/// </summary>
public enum SuitDifference
{
	NoChange,
	ChangeToSpade,
	ChangeToDiamond,
	ChangeToHeart,
	ChangeToClub
}
