/*
 * Extends the card list with a text search and jump-to-mana buttons. While enabled it clears the
 * search field and is registered with GameManager through addView, and it is removed again in
 * OnDisable. Each rebuild of the buttons also records, per mana bucket, a scroll position that
 * brings a matching button into view. manaFinderClicked moves the scroll there, and the search
 * handlers rebuild the list filtered by the typed text.
 */
using UnityEngine;
using System.Collections.Generic;

public class CardFinder : CardButtonMaker, IAndroidBackKeyAction {
	public GameObject inputSearch;
	Dictionary<int, Vector3> manaPosDic;
	Vector2 windowSize;

	void OnEnable()
	{
		UIInput _input = inputSearch.GetComponent<UIInput>();
		_input.value = string.Empty;
		SceneSingleton<GameManager>.Instance.addView(this);
	}

	void OnDisable()
	{
		SceneSingleton<GameManager>.Instance.removeView(this);
	}

	public void BackKeyPressed()
	{
		mPicker.finderBackButtonClicked();
	}

	/// <summary>
	/// manaPosDic is rebuilt from scratch on every call, so it always matches the current button
	/// list.
	/// </summary>
	public override void makeCardButtonWithList(List<CardData> _cardList)
	{
		base.makeCardButtonWithList(_cardList);

		if (manaPosDic == null) {
			manaPosDic = new Dictionary<int, Vector3>();
		}
		else {
			manaPosDic.Clear();
		}

		// Read before the loop because scrollPositionForButton depends on it.
		windowSize = Utility.WindowSize;
		foreach (CardButton _button in cardButtonList) {
			Vector3 _pos = scrollPositionForButton(_button);

			int _mana = _button.cardData.manaCost;
			// Costs above 7 share bucket 7, so a cost-9 card jumps with the 7s.
			if (_mana > 7)
				_mana = 7;

			if (manaPosDic.ContainsKey(_mana) == false) {
				manaPosDic.Add(_mana, _pos);
			}
			else if (manaPosDic[_mana].y > _pos.y) {
				manaPosDic[_mana] = _pos;
			}
		}
	}

	Vector3 scrollPositionForButton(CardButton _button)
	{
		// Worked example: scroll at y 0, button at y -500, button height 200, padding 10, window
		// height 1000 gives 500 - (100 + 10 - 500) = 890.
		Vector3 _pos = scroll.transform.localPosition - _button.transform.localPosition;
		_pos.y -= (_button.area.y * 0.5f + buttonPadding - windowSize.y * 0.5f);
		return _pos;
	}

	public void manaFinderClicked(ManaFinderButton _btn)
	{
		int _mana = _btn.mana;
		// Buckets with no card do nothing. The target is clamped by positionInside before
		// draggedOnScroll is notified.
		if (manaPosDic.ContainsKey(_mana)) {
			Vector3 _pos = scroll.transform.localPosition;
			_pos.y = manaPosDic[_mana].y;
			scroll.transform.localPosition = scroll.positionInside(_pos);
			draggedOnScroll();
		}
	}

	/// <summary>
	/// Change and submit do the same thing: clear the buttons, then rebuild them filtered by the
	/// label text.
	/// </summary>
	public void onChangeSearchInput()
	{
		UIInput _input = inputSearch.GetComponent<UIInput>();
		string _keyword = _input.label.text;
		print (_keyword);

		initCardButtonList();
		makeFilteredCardButton(_keyword);
	}

	public void onSubmitSearchInput()
	{
		UIInput _input = inputSearch.GetComponent<UIInput>();
		string _keyword = _input.label.text;
		print (_keyword);

		initCardButtonList();
		makeFilteredCardButton(_keyword);
	}
}
