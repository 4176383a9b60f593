/// <summary>
/// Card kinds; Invalid is 0, so an unassigned field reads Invalid.
/// </summary>
public enum ECardType {
	Invalid = 0,
	Minion,
	Spell,
	Weapon,
}
