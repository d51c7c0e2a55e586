/// <summary>
/// Hazard kinds and enemy cards, plus the four suit bosses and the final boss.
/// </summary>
public enum EnemyType
{
	Scissors,
	FirePit,
	FireEmber,
	Crossbow,
	Buzzsaw,
	EnemyCard,
	GroundSpikes,
	Laser,
	ClubBoss,
	DiamondBoss,
	SpadeBoss,
	HeartBoss,
	FinalBoss
}
