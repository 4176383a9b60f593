/*
 * Runs the pick rounds for the chosen hero. Enabling the picker registers it with GameManager for
 * the back key, empties the deck and mana counts, and deals a round. In Simulator mode each slot
 * gets a different random card from the hero's list; otherwise the slots start empty, and a tap on
 * one opens the finder, whose choice comes back through cardPicked. Picking a filled slot adds its
 * card to the deck, counts it by cost, and blocks taps until nextRound runs a second later; after
 * each change, setBiggest marks the slot with the highest cardValue.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One draft for a hero: each round offers three cards in the pick slots (filled through the
/// finder in the calculator, dealt at random in the simulator), and the picked card joins the deck.
/// </summary>
public class CardPicker : MonoBehaviour, IAndroidBackKeyAction {
	public CardPickButton[] pickButtons;
	public CardFinder finder;
	public DeckViewer deckViewer;
	public HeroSelector heroSelector;

	/// <summary>
	/// Set this before the picker is enabled, since OnEnable deals from this hero's cards at once.
	/// </summary>
	EHeroType mHeroType;
	List<CardData> mPickedCardList = new List<CardData>();
	Dictionary<int, int> mManaCurveDic = new Dictionary<int, int>();
	CardPickButton mFinderButton;
	bool mWaiting;

	public EHeroType heroType
	{
		get {
			return mHeroType;
		}
		set {
			mHeroType = value;
		}
	}

	public List<CardData> pickedCardList
	{
		get {
			return mPickedCardList;
		}
	}

	public Dictionary<int, int> manaCurveDic
	{
		get {
			return mManaCurveDic;
		}
	}

	void Awake()
	{
		foreach (CardPickButton _button in pickButtons) {
			_button.picker = this;
		}
	}

	void OnEnable()
	{
		SceneSingleton<GameManager>.Instance.addView(this);
		mPickedCardList.Clear();
		mManaCurveDic.Clear();
		nextRound();
	}

	void OnDisable()
	{
		SceneSingleton<GameManager>.Instance.removeView(this);
	}

	void nextRound()
	{
		mWaiting = false;
		List<CardData> _cardList = GameDataLoader.loader.getCardList(mHeroType);
		List<CardData> _dealt = new List<CardData>();
		foreach (CardPickButton _button in pickButtons) {
			_button.chosen = false;
			if (SceneSingleton<GameManager>.Instance.gameMode == EGameMode.Simulator) {
				// The upper bound is exclusive. Redrawing until the card is new needs at least
				// three distinct cards in the list to end.
				CardData _card = _cardList[Random.Range(0, _cardList.Count)];
				while (_dealt.Contains(_card)) {
					_card = _cardList[Random.Range(0, _cardList.Count)];
				}
				_dealt.Add(_card);
				_button.cardData = _card;
			}
			else {
				_button.cardData = null;
			}
		}
		setBiggest();
	}

	void setBiggest()
	{
		CardPickButton _biggest = null;
		foreach (CardPickButton _button in pickButtons) {
			// Strict > keeps the earliest slot on a tie. Empty slots never win, and with all slots
			// empty none is marked.
			if (_button.cardData != null && (_biggest == null || _button.cardValue > _biggest.cardValue)) {
				_biggest = _button;
			}
		}
		foreach (CardPickButton _button in pickButtons) {
			_button.setBiggest(_button == _biggest);
		}
	}

	public void pickButtonClicked(CardPickButton _button)
	{
		if (mWaiting) {
			return;
		}

		if (_button.cardData == null) {
			// The tapped slot is remembered so cardPicked can fill it.
			mFinderButton = _button;
			finder.picker = this;
			finder.gameObject.SetActive(true);
			finder.initCardButtonList();
			finder.makeFilteredCardButton(string.Empty);
			return;
		}

		CardData _card = _button.cardData;
		mPickedCardList.Add(_card);
		// Picks are counted per cost: a second 3-cost pick turns {3: 1} into {3: 2}.
		mManaCurveDic[_card.manaCost] = mManaCurveDic.ContainsKey(_card.manaCost) ? mManaCurveDic[_card.manaCost] + 1 : 1;
		_button.chosen = true;
		if (SceneSingleton<GameManager>.Instance.gameMode == EGameMode.Simulator) {
			foreach (CardPickButton _slot in pickButtons) {
				_slot.showCardValue();
			}
		}
		mWaiting = true;
		Invoke("nextRound", 1f);
	}

	public void cardChecked(CardData _cardData)
	{
		foreach (CardButton _button in finder.cardButtonList) {
			_button.selected = _button.cardData == _cardData;
		}
	}

	public void cardPicked(CardData _cardData)
	{
		mFinderButton.cardData = _cardData;
		finder.gameObject.SetActive(false);
		setBiggest();
	}

	public void finderBackButtonClicked()
	{
		finder.gameObject.SetActive(false);
	}

	public void removeButtonClicked(CardPickButton _button)
	{
		_button.cardData = null;
		setBiggest();
	}

	public void myDeckButtonClicked()
	{
		deckViewer.picker = this;
		deckViewer.gameObject.SetActive(true);
		deckViewer.initCardButtonList();
		deckViewer.makeCardButtonWithList(mPickedCardList);
	}

	public void myDeckBackButtonClicked()
	{
		deckViewer.gameObject.SetActive(false);
	}

	public void removePickedCard(CardData _cardData)
	{
		if (mPickedCardList.Remove(_cardData)) {
			// Only a card that was in the deck lowers its count; a count can reach 0, but the key
			// stays.
			mManaCurveDic[_cardData.manaCost] -= 1;
		}
		recalculate();
	}

	public void resetDeckButtonClicked()
	{
		mPickedCardList.Clear();
		mManaCurveDic.Clear();
		recalculate();
		myDeckBackButtonClicked();
	}

	/// <summary>
	/// Scores the filled slots again against the changed deck.
	/// </summary>
	void recalculate()
	{
		foreach (CardPickButton _button in pickButtons) {
			if (_button.cardData != null) {
				_button.cardData = _button.cardData;
			}
		}
		setBiggest();
	}

	public void BackKeyPressed()
	{
		heroSelector.backButtonClicked();
	}
}
