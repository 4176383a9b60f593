/*
 * HeroSelectButton shows one hero and reports clicks to HeroSelector. HeroSelector highlights the
 * pick, shows the hero's class and name, and on OK slides the CardPicker for the current game mode
 * up into view while it moves itself one screen height up. moveBack reverses both slides. The
 * shared moving flag blocks new slides until the picker tween's finish callback clears it. The
 * settings popup changes the language and reloads scene 0.
 */
using UnityEngine;
using System.Collections.Generic;
using ChartboostSDK;

public class HeroSelectButton : MonoBehaviour {
	public					EHeroType			heroType;

	public					HeroSelector		selector;
	public					UISprite			sprite;

	private					bool				mActive;

	void Awake() {
		sprite.spriteName					= heroSrc(heroType);	
	}

	void					OnClick() {
		if(selector!=null)
			selector.selectHero(this);
	}

	/// <summary>
	/// The sprite name is built from the enum's integer value, so a hero whose value is 3 gives
	/// "hero_3".
	/// </summary>
	public static string	heroSrc( EHeroType _type ) {	return "hero_" +((int)_type).ToString();	}

	public bool				buttonActive {
		get				{	return mActive;										}
		set				{	
			mActive										= value;
			// Inactive buttons are dimmed to 0.47 alpha, not hidden.
			if(mActive==false)		sprite.alpha		= 0.47f;
			else					sprite.alpha		= 1.0f;
		}
	}
}

public class HeroSelector : MonoBehaviour, IAndroidBackKeyAction {
	public					UILabel				modeLabel;

	private					EHeroType			heroType;
	
	public					UILabel				classLabel;
	public					UILabel				nameLabel;

	public					UIButton			okButton;
	public					CardPicker			picker_calculator;
	public					CardPicker			picker_simulator;
	public					List<HeroSelectButton>
												heroButtons;
	public					UISprite			selectSprite;

	public					ConfirmPopup		popup;

	/// <summary>
	/// Awake places the selector's hide position one screen height above the zero show position and
	/// the pickers' hide position one screen height below it.
	/// </summary>
	private					Vector3				selectorHidePosition;
	private					Vector3				pickerHidePosition;
	private					Vector3				showPosition;

	/// <summary>
	/// Set from the start of a slide until its tween callback. okButtonClicked and moveBack return
	/// early while it is set.
	/// </summary>
	private					bool				moving					= false;

	public					SettingPopup		settingPopup;

	public					UISprite			bgSprite;

	public					ModeSelector		modeSeletor;

	void				Awake() {
		showPosition										= Vector3.zero;

		Vector2 screenSize = Utility.WindowSize;
		selectorHidePosition								= showPosition;
		selectorHidePosition.y								+= screenSize.y;

		pickerHidePosition									= showPosition;
		pickerHidePosition.y								-= screenSize.y;
		

		// Both pickers start at the lower hide position and inactive, and each holds a reference
		// back to this selector.
		picker_calculator.heroSelector					= this;
		picker_calculator.transform.localPosition			= pickerHidePosition;
		picker_calculator.gameObject.SetActive( false );

		picker_simulator.heroSelector					= this;
		picker_simulator.transform.localPosition			= pickerHidePosition;
		picker_simulator.gameObject.SetActive( false );

		// Starts with no hero picked, which hides OK and the highlight.
		selectHero( null );
	}

	void OnEnable() {
		SceneSingleton<GameManager>.Instance.addView( this );

		if( SceneSingleton<GameManager>.Instance.gameMode == EGameMode.Calc ) {
			bgSprite.spriteName										= "bg_02";
		}
		else if( SceneSingleton<GameManager>.Instance.gameMode == EGameMode.Simulator ) {
			bgSprite.spriteName										= "bg_1";
		}

		// The mode label is filled in by setLateTitle after a 0.5 second delay, not at once.
		Invoke("setLateTitle", 0.5f);
	}
	void OnDisable() {
		SceneSingleton<GameManager>.Instance.removeView( this );
	}

	void				setLateTitle() {
		// Fallback text, used when the mode is neither Calc nor Simulator.
		string name = "Arena Calculator";
		if( SceneSingleton<GameManager>.Instance.gameMode == EGameMode.Calc ) {
			name										= Localization.Get( "mode_calc" );
		}
		else if( SceneSingleton<GameManager>.Instance.gameMode == EGameMode.Simulator ) {
			name										= Localization.Get( "mode_simulator" );
		}
		modeLabel.text										= name;
	}

	public void			selectHero( HeroSelectButton _button ) {
		// A null button resets to Common. Common and the _CountOf_HeroType_ sentinel cannot be
		// picked, so OK and the highlight stay hidden for them.
		heroType											= _button != null ? _button.heroType : EHeroType.Common;
		bool pickFlag										= (heroType != EHeroType.Common) && (heroType != EHeroType._CountOf_HeroType_);
		okButton.gameObject.SetActive( pickFlag );
		selectSprite.gameObject.SetActive( pickFlag );
		if(_button!=null)
			selectSprite.transform.localPosition			= _button.transform.localPosition;

		// heroButtons must hold at least _CountOf_HeroType_ entries. Only the clicked button stays
		// at full alpha, and every button is dimmed when _button is null.
		for ( int index = 0; index < (int)EHeroType._CountOf_HeroType_; index++ ) {
			HeroSelectButton button							= heroButtons[ index ];
			button.buttonActive								= _button != null && button == _button;
		}

		// When getHeroData returns null, the class and name labels are hidden.
		HeroData heroData									= GameDataLoader.loader.getHeroData( heroType );
		
		if( heroData!=null ) {
			classLabel.gameObject.SetActive( true );
			nameLabel.gameObject.SetActive( true );
			
			classLabel.text									= heroData.className;
			nameLabel.text									= heroData.heroName;

			// The label colour follows the mode: black in Calc, white in Simulator. In any other
			// mode the previous colour stays.
			if( SceneSingleton<GameManager>.Instance.gameMode == EGameMode.Calc ) {
				classLabel.color							= Color.black;
				nameLabel.color								= Color.black;
			}
			else if( SceneSingleton<GameManager>.Instance.gameMode == EGameMode.Simulator ) {
				classLabel.color							= Color.white;
				nameLabel.color								= Color.white;
			}
		}
		else {
			classLabel.gameObject.SetActive( false );
			nameLabel.gameObject.SetActive( false );
		}
	}

	void					okButtonClicked() {
		// Relies on enum order: only values strictly between Common and the sentinel can open a
		// picker.
		if( heroType <= EHeroType.Common || heroType >= EHeroType._CountOf_HeroType_ )
			return;
		if( moving )
			return;

		// Falls back to the calculator picker when the mode is neither Calc nor Simulator.
		CardPicker picker = picker_calculator;
		if( SceneSingleton<GameManager>.Instance.gameMode == EGameMode.Calc ) {
			picker = picker_calculator;
		}
		else if( SceneSingleton<GameManager>.Instance.gameMode == EGameMode.Simulator ) {
			picker = picker_simulator;
		}

		// With no picker, the selection is cleared and nothing slides.
		if( picker == null ) {
			selectHero( null );
			return;
		}

		// Set before the tweens start, so repeated OK clicks during the 0.8 second slide are
		// ignored.
		moving												= true;
		picker.heroType										= heroType;
		picker.gameObject.SetActive( true );

		const float duration								= 0.8f;
		TweenPosition tween									= TweenPosition.Begin( picker.gameObject, duration, showPosition );
		tween.steeperCurves									= true;
		tween.method										= UITweener.Method.EaseInOut;
		// Only the picker's tween reports completion. moveUpEnded then turns ads off and clears
		// moving.
		tween.callWhenFinished								= "moveUpEnded";
		tween.eventReceiver									= gameObject;

		// The selector slides to selectorHidePosition at the same time, with the same duration and
		// curve.
		TweenPosition me									= TweenPosition.Begin( gameObject, duration, selectorHidePosition );
		me.steeperCurves									= tween.steeperCurves;
		me.method											= tween.method;

		// The interstitial and the mode analytics event fire on every OK that starts a slide.
		Chartboost.showInterstitial( CBLocation.Default );

		if( SceneSingleton<GameManager>.Instance.gameMode == EGameMode.Calc ) {
			FlurryAgent.Instance.logEvent( "calculator_main" );
		}
		else if( SceneSingleton<GameManager>.Instance.gameMode == EGameMode.Simulator ) {
			FlurryAgent.Instance.logEvent( "simulator_main" );
		}
	}

	void					moveUpEnded() {
		GameDataLoader.loader.showAds( false );
		moving												= false;
	}

	public void				backButtonClicked() {
		if( popup.gameObject.activeSelf )
			return;

		popup.titleLabel.text								= Localization.Get("back_main");
		popup.descLabel.text								= Localization.Get("reselect_hero");
		popup.gameObject.SetActive( true );
		// This routes the popup's OK to confirmPopupOkButtonClicked on this object, which calls
		// moveBack.
		popup.messageReceiver								= gameObject;
	}

	void					confirmPopupOkButtonClicked() {
		moveBack();
	}

	private void			moveBack() {
		if( moving )
			return;
		moving												= true;
		// Clearing the selection first means the selector comes back with OK and the labels
		// hidden.
		selectHero( null );

		const float duration								= 0.8f;

		CardPicker picker = picker_calculator;
		if( SceneSingleton<GameManager>.Instance.gameMode == EGameMode.Calc ) {
			picker = picker_calculator;
		}
		else if( SceneSingleton<GameManager>.Instance.gameMode == EGameMode.Simulator ) {
			picker = picker_simulator;
		}
		// The picker for the current mode slides down to pickerHidePosition while the selector
		// returns to showPosition.
		TweenPosition tween									= TweenPosition.Begin( picker.gameObject, duration, pickerHidePosition );
		tween.steeperCurves									= true;
		tween.method										= UITweener.Method.EaseInOut;
		tween.callWhenFinished								= "moveBackEnded";
		tween.eventReceiver									= gameObject;

		TweenPosition me									= TweenPosition.Begin( gameObject, duration, showPosition );
		me.steeperCurves									= tween.steeperCurves;
		me.method											= tween.method;
	}

	void					moveBackEnded() {
		CardPicker picker = picker_calculator;
		if( SceneSingleton<GameManager>.Instance.gameMode == EGameMode.Calc ) {
			picker = picker_calculator;
		}
		else if( SceneSingleton<GameManager>.Instance.gameMode == EGameMode.Simulator ) {
			picker = picker_simulator;
		}
		// The picker is deactivated only after its slide finishes, and ads are turned back on at
		// the same time.
		moving = false;
		GameDataLoader.loader.showAds( true );
		picker.gameObject.SetActive( false );
	}


	void					settingButtonClicked() {
		// 언어 설정
		if( settingPopup.gameObject.activeSelf )
			return;

		// The selector deactivates itself while the popup is shown. The OK handler below reloads
		// the scene rather than reactivating this object.
		settingPopup.messageReceiver						= gameObject;
		settingPopup.loadDefaultData();
		settingPopup.gameObject.SetActive( true );
		gameObject.SetActive( false );
	}

	void					settingPopupOkButtonClicked() {
		Debug.Log("Change language");
		// Any ELanguage value not listed here falls back to English.
		if(settingPopup.mLanguage == ELanguage.English)			Localization.language = "English";
		else if(settingPopup.mLanguage == ELanguage.Korean)		Localization.language = "Korean";
		else if(settingPopup.mLanguage == ELanguage.Spanish)	Localization.language = "Spanish";
		else if(settingPopup.mLanguage == ELanguage.Russian)	Localization.language = "Russian";
		else if(settingPopup.mLanguage == ELanguage.German)		Localization.language = "German";
		else if(settingPopup.mLanguage == ELanguage.French)		Localization.language = "French";
		else					Localization.language = "English";

		GameDataLoader.loader.changeLanguage();

		// The loader is told about the language change before scene 0 is reloaded.
		Application.LoadLevel( 0 );
	}

	public void				BackKeyPressed() {
		// The back key leaves through the mode selector, not through the confirm popup used by
		// backButtonClicked. Nothing happens if modeSeletor is unset.
		if( modeSeletor != null )
			modeSeletor.moveBack();
	}
}
