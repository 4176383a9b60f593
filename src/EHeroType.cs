/// <summary>
/// Common marks neutral cards; the hero classes follow, and _CountOf_HeroType_ bounds them.
/// </summary>
public enum EHeroType {
	Common = 0,
	Knight,
	Witch,
	Archer,
	Monk,
	Bard,
	Alchemist,
	Tinker,
	Sentinel,
	_CountOf_HeroType_,
}
