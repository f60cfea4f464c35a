/// <summary>
/// States a hero can be in: idle, moving between places, or fighting.
/// </summary>
public enum HeroGoal {
	Idle,
	Transition,
	Combat
}
