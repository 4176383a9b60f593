/// <summary>
/// A view that GameManager hands the Android back key to while it is the newest one shown.
/// </summary>
public interface IAndroidBackKeyAction {
	void BackKeyPressed();
}
