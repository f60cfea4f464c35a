/// <summary>
/// Kinds of progress that an achievement can measure.
/// </summary>
public enum AchievementType {
	TotalMoney,
	BuildingCount,
	HeroCount,
	HeroLevel,
	KillCount
}
