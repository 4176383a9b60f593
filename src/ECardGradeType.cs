/// <summary>
/// Card grade values; Invalid is 0, so an unassigned field reads Invalid.
/// </summary>
public enum ECardGradeType {
	Invalid = 0,
	Default,
	Normal,
	Rare,
	Epic,
	Legendary,
}
