/// <summary>
/// The two modes that ModeSelector stores; CardPicker deals random cards only in Simulator.
/// </summary>
public enum EGameMode {
	Calc = 0,
	Simulator,
}
