/// <summary>
/// Card ranks from TWO up to ACE, in ascending order.
/// </summary>
public enum RANK
{
	TWO,
	THREE,
	FOUR,
	FIVE,
	SIX,
	SEVEN,
	EIGHT,
	NINE,
	TEN,
	JACK,
	QUEEN,
	KING,
	ACE
}
