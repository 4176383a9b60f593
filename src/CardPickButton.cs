/*
 * A deck-slot tile that adds a computed pick score to CardButton. Assigning cardData switches
 * between an empty "pick a card" look and a filled look. For a filled slot it scores the card
 * against the picker's hero type, picked cards and mana curve, and stores the score back on the
 * card as recalcCardValue. The game mode (Calc or Simulator) decides value visibility, value label
 * colours and whether the remove control shows. setBiggest marks the top-valued tile, and clicks
 * go to the picker's pickButtonClicked.
 */
using UnityEngine;
using System.Collections.Generic;

public class CardPickButton : CardButton {
	public UISprite highlightSprite;
	public UISprite highlightMaxValueSprite;
	
	public UILabel valueLabel;
	public UILabel calculateLabel;
	public GameObject valueObject;
	
	public GameObject cardDeckObject;
	public GameObject pickCardObject;
	public GameObject removeCardObject;
	
	bool mMaxValueCard;
	int mCardValue;

	/// <summary>
	/// The base setter runs first, even for null, and hides the mana and stat objects. A non-null
	/// card needs mPicker assigned because scoring reads its hero type and lists.
	/// </summary>
	public override CardData cardData
	{
		get {
			return base.cardData;
		}
		set {
			base.cardData = value;
			if (value == null) {
				cardDeckObject.SetActive(false);
				pickCardObject.SetActive(true);
				
				highlightSprite.gameObject.SetActive(false);
				highlightMaxValueSprite.gameObject.SetActive(false);
				
				valueLabel.color = Color.white;
				valueObject.SetActive(false);

				nameLabel.color = Utility.gradeColor(ECardGradeType.Invalid);
				// An empty slot dims the background to alpha 0.392 and colours the name with the
				// Invalid grade, which gradeColor gives half alpha.
				bgSprite.alpha = 0.392f;
				cardBgSprite.spriteName = string.Empty;
			}
			else {
				cardDeckObject.SetActive(true);
				pickCardObject.SetActive(false);
				
				highlightSprite.gameObject.SetActive(false);
				highlightMaxValueSprite.gameObject.SetActive(false);

				if (SceneSingleton<GameManager>.Instance.gameMode == EGameMode.Calc) {
					valueObject.SetActive(true);
				}
				else if (SceneSingleton<GameManager>.Instance.gameMode == EGameMode.Simulator) {
					valueObject.SetActive(false);
				}
				base.cardData = value;
				mCardValue = calculateValue(value, mPicker.heroType);
				base.cardData.recalcCardValue = mCardValue;
				valueLabel.text = mCardValue.ToString();
				
				bgSprite.alpha = 1f;
			}

			// Runs after both branches, so in Calc mode it overrides the white set for an empty
			// slot. Other modes keep whatever the branch set.
			if (SceneSingleton<GameManager>.Instance.gameMode == EGameMode.Calc) {
				valueLabel.color = new Color(213.0f/255.0f, 149f/255.0f, 63f/255.0f, 1f);
			}
			else if (SceneSingleton<GameManager>.Instance.gameMode == EGameMode.Simulator) {
				valueLabel.color = Color.white;
			}

			if (SceneSingleton<GameManager>.Instance.gameMode == EGameMode.Simulator) {
				removeCardObject.SetActive(false);
			}
			else if (SceneSingleton<GameManager>.Instance.gameMode == EGameMode.Calc) {
				removeCardObject.SetActive(true);
			}
		}
	}

	public bool chosen
	{
		set {
			if (value == true) {
				bgSprite.color = Color.red;
			}
			else {
				bgSprite.color = buttonColor;
			}
		}
	}

	/// <summary>
	/// Only Calc mode shows the max-value highlight, while false hides it in every mode. clicked
	/// and showCardValue read the stored flag later.
	/// </summary>
	public void setBiggest(bool _value)
	{
		if (_value == true) {
			if (SceneSingleton<GameManager>.Instance.gameMode == EGameMode.Calc) {
				valueLabel.color = new Color(0f, 115f/255f, 204f/255f, 1f);
			}
			else if (SceneSingleton<GameManager>.Instance.gameMode == EGameMode.Simulator) {
				valueLabel.color = new Color(1f, 1f, 0.51f, 1f);
			}

			if (SceneSingleton<GameManager>.Instance.gameMode == EGameMode.Calc) {
				highlightMaxValueSprite.gameObject.SetActive(true);
			}
		}
		else {
			if (SceneSingleton<GameManager>.Instance.gameMode == EGameMode.Calc) {
				valueLabel.color = new Color(213f/255f, 149f/255f, 63f/255f, 1f);
			}
			else if (SceneSingleton<GameManager>.Instance.gameMode == EGameMode.Simulator) {
				valueLabel.color = Color.white;
			}

			highlightMaxValueSprite.gameObject.SetActive(false);
		}
		mMaxValueCard = _value;
	}

	public int cardValue
	{
		get {
			return mCardValue;
		}
	}

	/// <summary>
	/// Worked example: card value 40 with tier 2 gives tierScore 75, so the base is (40 + 75) / 2 =
	/// 57 with integer division. With no picked cards the method returns 57 and skips the synergy,
	/// draw and curve steps.
	/// </summary>
	public int calculateValue(CardData _data, EHeroType _heroType) 
	{
		// Base Score
		int _base = _data.cardValue;
		int _tier = tierScore(_data.tierValue(_heroType));
		_base = _tier > 0 ? (_base + _tier) / 2 : _base;

		List<CardData> _cardList = mPicker.pickedCardList;

		if (_cardList == null || _cardList.Count <= 0) return _base;

		// Synergy
		int _synergy = 0;

		int _drawCount = 0;
		foreach (CardData _picked in _cardList) {
			// Each synergy type on each picked card that the candidate shares adds its value, so
			// the same type on three picked cards counts three times.
			foreach (ESynergyType _type in _picked.synergyList) {
				Debug.Log(_type);
				if (_data.hasSynergy(_type)) {
					_synergy += GameDataLoader.loader.synergyValue(_type);
				}
			}
			_drawCount += _picked.drawCount;
		}
		_base += _synergy;

		// Sense of Cards
		int _fill = 3;
		// Worked example: picked cards draw 1 in total and the candidate draws 2, giving (3 - 1) *
		// 2 * 2 = 8. Once the picked cards draw more than 3 this becomes negative and is floored
		// to 0.
		int _senseCards = (_fill - _drawCount) * 2 * _data.drawCount;
		if (_senseCards < 0) {
			_senseCards = 0;
		}
		_base += _senseCards;

		// Mana Advice
		int _manaCost = 0;
		bool _needManaAdvice = false;
		int _cost = _data.manaCost;
		ManaCurveData _advice = GameDataLoader.loader.getManaCurveData(_cost);

		if (_advice != null) {
			int _curvedCount = 0;
			// A cost with no entry in the picker's manaCurveDic counts as 0.
			if (mPicker.manaCurveDic.ContainsKey(_cost) == true) {
				_curvedCount = mPicker.manaCurveDic[_cost];
			}
			
			// Both bounds are inclusive. With minCount 1, a count of 0 and minBoostValue 5, the
			// boost is (1 - 0 + 1) * 5 = 10.
			if (_curvedCount <= _advice.minCount) {
				_needManaAdvice = true;
				_manaCost += (_advice.minCount - _curvedCount + 1) * _advice.minBoostValue;
			}
			if (_curvedCount >= _advice.maxCount) {
				_needManaAdvice = true;
				_manaCost -= (_curvedCount - _advice.maxCount + 1) * _advice.maxReduceValue;
			}

			// When both checks fire the boost is netted against the reduction. When neither fires
			// the curve adds nothing.
			if (_needManaAdvice == false) {
				_manaCost = 0;
			}

			_base += _manaCost;
		}

		return _base;
	}
	
	/// <summary>
	/// Tiers 1 to 6 map to 90, 75, 60, 45, 30 and 15. Anything else gives 0, so calculateValue
	/// keeps the card's own value unaveraged.
	/// </summary>
	int tierScore(int _tier) 
	{
		int _max = 6;
		if (_tier <= 0 || _tier > _max) {
			return 0;
		}
		return (_max + 1 -_tier) * 15;
	}
	
	/// <summary>
	/// Replaces the base select and delete logic entirely. Without a picker nothing happens and no
	/// highlight is shown.
	/// </summary>
	protected override void clicked()
	{
		if (mPicker != null) {
			mPicker.pickButtonClicked(this);
			if (mMaxValueCard == true) {
				highlightMaxValueSprite.gameObject.SetActive(true);
			}
			else {
				highlightSprite.gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Shows the value whatever the game mode.
	/// </summary>
	public void showCardValue()
	{
		valueObject.SetActive(true);
		valueLabel.text = mCardValue.ToString();
		if (mMaxValueCard == true) {
			highlightMaxValueSprite.gameObject.SetActive(true);
		}
	}

	public void removeCardButtonClicked()
	{
		Debug.Log("## Remove Card");
		if (mPicker != null) {
			mPicker.removeButtonClicked(this);
		}
	}
}
