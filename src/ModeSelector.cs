using UnityEngine;

/// <summary>
/// The first screen: the calculator or the simulator, then on to hero selection.
/// </summary>
public class ModeSelector : MonoBehaviour {
	public HeroSelector heroSelector;

	void calcButtonClicked()
	{
		selectMode(EGameMode.Calc);
	}

	void simulatorButtonClicked()
	{
		selectMode(EGameMode.Simulator);
	}

	void selectMode(EGameMode _mode)
	{
		SceneSingleton<GameManager>.Instance.gameMode = _mode;
		heroSelector.gameObject.SetActive(true);
		gameObject.SetActive(false);
	}

	public void moveBack()
	{
		gameObject.SetActive(true);
		heroSelector.gameObject.SetActive(false);
	}
}
