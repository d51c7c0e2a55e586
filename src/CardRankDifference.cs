/// <summary>
/// Rank changes of up to three steps either way, or none.
/// </summary>
public enum CardRankDifference
{
	NoChange,
	Minus3,
	Minus2,
	Minus1,
	Plus1,
	Plus2,
	Plus3
}
