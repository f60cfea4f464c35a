/// <summary>
/// Hero classes; None is the first value and is the default.
/// </summary>
public enum HeroType { None, Peasant, HeavyInfantry, Archer, Priest, Mage, Paladin, Warlock }
