/*
 * Builds the object tree of scene 0 by hand and starts it. Start registers build as level 0's
 * builder, requests the load and runs one frame. In that frame the driver calls build and only
 * then activates the new roots, so no script wakes before every field is wired. The helpers create
 * an object under a parent at a local position, optionally inactive, and add a component or a
 * sized sprite; build uses them to link the screens, lists and popups to one another.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Does the engine's part for scene 0: builds the objects that the scene holds, with the fields
/// that their scripts read. Missing art is a blank sprite name. Only the mode screen starts active.
/// </summary>
public static class Scene {
	public static void Start()
	{
		EngineDriver.RegisterLevel(0, build);
		// LoadLevel only records the level; the frame run next loads it at its start.
		Application.LoadLevel(0);
		EngineDriver.RunFrames(1);
	}

	static GameObject child(Component _parent, string _name, float _x = 0f, float _y = 0f, bool _active = true)
	{
		GameObject _go = new GameObject(_name);
		// While build runs, the driver skips activation, so this flag and the parent set below
		// take effect only when the roots are refreshed after build.
		_go.SetActive(_active);
		if (_parent != null) _go.transform.parent = _parent.transform;
		_go.transform.localPosition = new Vector3(_x, _y);
		return _go;
	}

	static T add<T>(Component _parent, string _name, float _x = 0f, float _y = 0f, bool _active = true) where T : Component
	{
		return child(_parent, _name, _x, _y, _active).AddComponent<T>();
	}

	static UISprite sprite(Component _parent, string _name, int _width, int _height, float _x = 0f, float _y = 0f)
	{
		UISprite _sprite = add<UISprite>(_parent, _name, _x, _y);
		_sprite.width = _width;
		_sprite.height = _height;
		return _sprite;
	}

	static void build()
	{
		new GameObject("GameManager").AddComponent<GameManager>();
		// AdMobMaker shares this object because GameDataLoader.showAds fetches it with
		// GetComponent.
		new GameObject("GameDataLoader").AddComponent<GameDataLoader>().gameObject.AddComponent<AdMobMaker>();
		new GameObject("main").AddComponent<main>();
		GameObject _mainCamera = new GameObject("MainCamera");
		// Camera.main finds a camera only on an active object with this tag.
		_mainCamera.tag = "MainCamera";
		_mainCamera.AddComponent<Camera>().orthographicSize = 360f;

		UIRoot _ui = add<UIRoot>(null, "UI");
		UIViewport _viewport = add<Camera>(_ui, "ViewportCamera").gameObject.AddComponent<UIViewport>();
		_viewport.topLeft = child(_ui, "TopLeft", -320f, 180f).transform;
		_viewport.bottomRight = child(_ui, "BottomRight", 320f, -180f).transform;
		ResolutionFix _background = add<ResolutionFix>(_ui, "Background");
		_background.sprite_list = new UISprite[] { sprite(_background, "Sprite", 1280, 720) };

		ModeSelector _modeSelector = add<ModeSelector>(_ui, "ModeSelector");
		sprite(_modeSelector, "CalcButton", 400, 120, 0f, 80f);
		sprite(_modeSelector, "SimulatorButton", 400, 120, 0f, -80f);

		ConfirmPopup _heroPopup = popup(_ui, "HeroPopup");
		SettingPopup _settingPopup = add<SettingPopup>(_ui, "SettingPopup", 0f, 0f, false);
		_settingPopup.languageLabel = add<UILabel>(_settingPopup, "Language");

		CardFinder _finder = add<CardFinder>(_ui, "Finder", 0f, 0f, false);
		DeckViewer _deck = add<DeckViewer>(_ui, "Deck", 0f, 0f, false);
		// One prefab feeds both lists, and each list clones it once per card.
		GameObject _prefab = cardButtonPrefab();
		_finder.buttonPrefab = _prefab;
		_deck.buttonPrefab = _prefab;
		_finder.buttonPadding = 10f;
		_deck.buttonPadding = 10f;
		// Deck buttons take taps through the delete test instead of the press test in
		// CardButtonMaker.touchedOnScroll.
		_deck.deleteMode = true;
		_finder.scroll = scroll(_finder);
		_deck.scroll = scroll(_deck);
		_deck.popup = popup(_deck, "Popup");
		UIInput _search = add<UIInput>(_finder, "Search", 0f, 320f);
		_search.label = add<UILabel>(_search, "Label");
		// Each changed search value is sent to the finder as onChangeSearchInput.
		_search.eventReceiver = _finder.gameObject;
		_search.functionName = "onChangeSearchInput";
		_finder.inputSearch = _search.gameObject;
		// Eight buttons for costs 0 to 7 are stacked from y 280 down in steps of 80, so cost 7
		// sits at -280.
		for (int i = 0; i <= 7; i++) {
			ManaFinderButton _mana = add<ManaFinderButton>(_finder, "Mana" + i, 560f, 280f - 80f * i);
			_mana.mana = i;
			_mana.finder = _finder;
		}

		CardPicker _calculator = picker(_ui, "Calculator", _finder, _deck);
		CardPicker _simulator = picker(_ui, "Simulator", _finder, _deck);

		HeroSelector _heroSelector = add<HeroSelector>(_ui, "HeroSelector", 0f, 0f, false);
		_heroSelector.bgSprite = sprite(_heroSelector, "Bg", 1280, 720);
		_heroSelector.modeLabel = add<UILabel>(_heroSelector, "Mode", 0f, 300f);
		_heroSelector.classLabel = add<UILabel>(_heroSelector, "Class", 0f, -180f);
		_heroSelector.nameLabel = add<UILabel>(_heroSelector, "Name", 0f, -230f);
		_heroSelector.okButton = add<UIButton>(_heroSelector, "OkButton", 0f, -300f);
		_heroSelector.selectSprite = sprite(_heroSelector, "Select", 130, 130);
		_heroSelector.heroButtons = new List<HeroSelectButton>();
		// Index 0 is Common, so the neutral type gets a button too; the nine types span x -480 to
		// 480 in steps of 120.
		for (int i = 0; i < (int)EHeroType._CountOf_HeroType_; i++) {
			HeroSelectButton _button = add<HeroSelectButton>(_heroSelector, "Hero" + i, -480f + 120f * i, 0f);
			_button.heroType = (EHeroType)i;
			_button.selector = _heroSelector;
			_button.sprite = _button.gameObject.AddComponent<UISprite>();
			_heroSelector.heroButtons.Add(_button);
		}
		_heroSelector.picker_calculator = _calculator;
		_heroSelector.picker_simulator = _simulator;
		_heroSelector.popup = _heroPopup;
		_heroSelector.settingPopup = _settingPopup;
		// The link runs both ways, since ModeSelector turns the hero selector on and off.
		_heroSelector.modeSeletor = _modeSelector;
		_modeSelector.heroSelector = _heroSelector;
	}

	static ConfirmPopup popup(Component _parent, string _name)
	{
		// Popups start inactive and wake only when shown.
		ConfirmPopup _popup = add<ConfirmPopup>(_parent, _name, 0f, 0f, false);
		_popup.titleLabel = add<UILabel>(_popup, "Title", 0f, 60f);
		_popup.descLabel = add<UILabel>(_popup, "Desc");
		return _popup;
	}

	static CardScroll scroll(CardButtonMaker _maker)
	{
		// The scroll is the maker's child, so its local y is the list's scroll offset, and buttons
		// cloned under it move with it.
		CardScroll _scroll = add<CardScroll>(_maker, "Scroll");
		_scroll.maker = _maker;
		return _scroll;
	}

	/// <summary>
	/// The list entry that the finder and the deck viewer copy; it lies in an inactive holder, as
	/// a prefab lies outside the scene.
	/// </summary>
	static GameObject cardButtonPrefab()
	{
		// The holder is an inactive root, so the prefab and its scripts never wake; clones get no
		// parent and take the prefab's own active flag.
		CardButton _button = add<CardButton>(child(null, "Prefabs", 0f, 0f, false).transform, "CardButton");
		// On a list button, the art and texts sit on the button itself: a 60-unit square of art at
		// x -150 on a 400x80 background.
		fillCardButton(_button, _button, 400, 80, 60, -150f);
		_button.selectSprite = sprite(_button, "Select", 410, 90);
		_button.selectBGSprite = sprite(_button, "SelectBg", 400, 80);
		_button.deleteSprite = sprite(_button, "Delete", 60, 60, 170f, 0f);
		_button.damageLabel = add<UILabel>(_button, "Damage", 90f, 0f);
		_button.damageObject = _button.damageLabel.gameObject;
		_button.healthLabel = add<UILabel>(_button, "Health", 130f, 0f);
		_button.healthObject = _button.healthLabel.gameObject;
		return _button.gameObject;
	}

	/// <summary>
	/// The background on the button, the card's cost, name and art on _card.
	/// </summary>
	static void fillCardButton(CardButton _button, Component _card, int _width, int _height, int _artSize, float _artX)
	{
		_button.bgSprite = sprite(_button, "Bg", _width, _height);
		_button.cardBgSprite = sprite(_card, "Art", _artSize, _artSize, _artX, 0f);
		// The label is inset 10 from the top-left corner: a 400x80 list button puts the cost at
		// (-190, 30), and a 300x400 pick card puts it at (-140, 190).
		_button.manaLabel = add<UILabel>(_card, "Mana", 10f - _width * 0.5f, _height * 0.5f - 10f);
		_button.manaObject = _button.manaLabel.gameObject;
		_button.nameLabel = add<UILabel>(_card, "Name");
	}

	static CardPicker picker(Component _parent, string _name, CardFinder _finder, DeckViewer _deck)
	{
		CardPicker _picker = add<CardPicker>(_parent, _name, 0f, 0f, false);
		_picker.finder = _finder;
		_picker.deckViewer = _deck;
		// The three slots sit at x -400, 0 and 400.
		_picker.pickButtons = new CardPickButton[3];
		for (int i = 0; i < 3; i++) {
			CardPickButton _slot = add<CardPickButton>(_picker, "Slot" + i, -400f + 400f * i, 0f);
			_slot.cardDeckObject = child(_slot, "Card");
			// In a pick slot, the art, cost and name go under the Card child instead of on the
			// slot itself.
			fillCardButton(_slot, _slot.cardDeckObject.transform, 300, 400, 260, 0f);
			_slot.highlightSprite = sprite(_slot, "Highlight", 320, 420);
			_slot.highlightMaxValueSprite = sprite(_slot, "HighlightMax", 320, 420);
			_slot.valueLabel = add<UILabel>(_slot, "Value", 0f, -170f);
			_slot.valueObject = _slot.valueLabel.gameObject;
			_slot.pickCardObject = sprite(_slot, "Pick", 100, 100).gameObject;
			_slot.removeCardObject = sprite(_slot, "Remove", 60, 60, 120f, 170f).gameObject;
			_picker.pickButtons[i] = _slot;
		}
		return _picker;
	}
}
