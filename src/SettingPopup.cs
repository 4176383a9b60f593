/*
 * A dialog that steps through the languages and reports the choice to messageReceiver.
 * loadDefaultData starts it at the current Localization.language, and the language button cycles
 * through ELanguage. OK sends the message and closes the dialog. While it is enabled, the popup is
 * registered with GameManager so the back key cancels it.
 */
using UnityEngine;

/// <summary>
/// Language dialog: OK sends settingPopupOkButtonClicked to messageReceiver; cancel and the back
/// key turn messageReceiver back on.
/// </summary>
public class SettingPopup : MonoBehaviour, IAndroidBackKeyAction {
	public					UILabel				languageLabel;
	public					GameObject			messageReceiver			= null;
	public					ELanguage			mLanguage;

	public void				loadDefaultData() {
		// This throws if the current language name is not one of ELanguage.
		mLanguage									= (ELanguage)System.Enum.Parse( typeof(ELanguage), Localization.language );
		languageLabel.text							= mLanguage.ToString();
	}

	void					languageButtonClicked() {
		// The index wraps around: French (5) + 1 = 6, and 6 % 6 gives English (0).
		mLanguage									= (ELanguage)( ( (int)mLanguage + 1 ) % System.Enum.GetValues( typeof(ELanguage) ).Length );
		languageLabel.text							= mLanguage.ToString();
	}

	void					okButtonClicked() {
		if(messageReceiver != null)
			messageReceiver.SendMessage("settingPopupOkButtonClicked");
		gameObject.SetActive( false );
	}

	void					cancelButtonClicked() {
		gameObject.SetActive( false );
		if(messageReceiver != null)
			messageReceiver.SetActive( true );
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
