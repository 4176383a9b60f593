/*
 * A reusable confirm dialog: OK passes confirmPopupOkButtonClicked to messageReceiver via
 * SendMessage and then hides itself, the same way cancel and the back key do.
 */
using UnityEngine;

public class ConfirmPopup : MonoBehaviour, IAndroidBackKeyAction {
	public					UILabel				titleLabel;
	public					UILabel				descLabel;

	/// <summary>
	/// The opener sets this each time. When it is null, OK only closes the popup.
	/// </summary>
	public					GameObject			messageReceiver			= null;
	public					CardData			userObject;

	void					okButtonClicked() {
		if(messageReceiver != null)
			messageReceiver.SendMessage("confirmPopupOkButtonClicked");

		cancelButtonClicked();
	}

	void					cancelButtonClicked() {
		gameObject.SetActive( false );
	}

	void OnEnable() {
		SceneSingleton<GameManager>.Instance.addView( this );
	}
	void OnDisable() {
		SceneSingleton<GameManager>.Instance.removeView( this );
	}

	public void BackKeyPressed() {
		cancelButtonClicked();
	}
}
