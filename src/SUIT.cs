/// <summary>
/// The four card suits, plus NONE for a card without a suit.
/// </summary>
public enum SUIT
{
	SPADES,
	HEARTS,
	CLUBS,
	DIAMONDS,
	NONE
}
