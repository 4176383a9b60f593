/// <summary>
/// GameMode is the calculator under the name that CardPickButton reads.
/// </summary>
public enum EGameMode {
	Calc = 0,
	Simulator,
	GameMode = Calc,
}
