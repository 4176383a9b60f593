/*
 * Asks for confirmation through the shared ConfirmPopup before removing a card from the deck. On
 * OK it removes the card stored in popup.userObject and leaves through mPicker. The back key, the
 * back button and reset all forward to mPicker.
 */
using UnityEngine;

public class DeckViewer : CardButtonMaker, IAndroidBackKeyAction {
	public					ConfirmPopup		popup;

	public override void	deletePickedCardButtonClicked( CardData cardData ) {
		// A second request is ignored while the popup is open, so the card waiting in userObject
		// is not replaced.
		if( popup.gameObject.activeSelf )
			return;

		popup.messageReceiver						= gameObject;
		popup.gameObject.SetActive( true );

		popup.titleLabel.text						= Localization.Get("remove_card_title");
		popup.descLabel.text						= Localization.Get("remove_card_desc") + "\n" + cardData.name;
		popup.userObject							= cardData;
	}

	void					confirmPopupOkButtonClicked() {
		mPicker.removePickedCard( popup.userObject );
		mPicker.myDeckBackButtonClicked();
	}

	void OnEnable() {
		SceneSingleton<GameManager>.Instance.addView( this );
	}
	void OnDisable() {
		SceneSingleton<GameManager>.Instance.removeView( this );
	}

	public void				BackKeyPressed() {
		mPicker.myDeckBackButtonClicked();
	}

	public void BackButtonClicked() {
		mPicker.myDeckBackButtonClicked();
	}

	public void ResetButtonClicked() {
		mPicker.resetDeckButtonClicked();
	}
}
