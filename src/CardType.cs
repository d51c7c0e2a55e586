/// <summary>
/// Kinds of card: player, plus-minus, end, suit change, and enemy.
/// </summary>
public enum CardType
{
	Player,
	PlusMinus,
	End,
	SuitChange,
	EnemyCard
}
