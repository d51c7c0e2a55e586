/// <summary>
/// Achievements for beating each suit boss, the final boss, and dying once.
/// </summary>
public enum AchievementEnum
{
	DEFEAT_CLUB_BOSS,
	DEFEAT_DIAMOND_BOSS,
	DEFEAT_SPADE_BOSS,
	DEFEAT_HEART_BOSS,
	DEFEAT_FINAL_BOSS,
	GET_FIRST_DEATH
}
