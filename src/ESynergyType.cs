/// <summary>
/// Synergy kinds; GameDataLoader maps table indexes to these, and a kind missing from the table is
/// valued 0.
/// </summary>
public enum ESynergyType {
	Healing = 0,
	Armor,
	Summon,
	Burn,
	Freeze,
}
