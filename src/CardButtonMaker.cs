/*
 * Builds and manages a vertical list of card buttons on a scroll. initCardButtonList destroys the
 * current buttons and scrolls back to the top. makeCardButtonWithList then clones the prefab once
 * per card, stacks the clones downward, records the content height and hides the buttons outside
 * the window. Taps are hit-tested in list order and the first hit wins; picker must be set before
 * a list is made or tapped.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Lays out one CardButton per card from the prefab on the scroll, top-down, and turns on only the
/// buttons inside the window.
/// </summary>
public class CardButtonMaker : MonoBehaviour {
	public GameObject buttonPrefab;
	public CardScroll scroll;
	public float buttonPadding;
	public bool deleteMode;

	protected CardPicker mPicker;
	public List<CardButton> cardButtonList = new List<CardButton>();

	public CardPicker picker
	{
		set {
			mPicker = value;
		}
	}

	public void initCardButtonList()
	{
		foreach (CardButton _button in cardButtonList) {
			Destroy(_button.gameObject);
		}
		cardButtonList.Clear();

		Vector3 _pos = scroll.transform.localPosition;
		_pos.y = 0f;
		scroll.transform.localPosition = _pos;
	}

	public virtual void makeCardButtonWithList(List<CardData> _cardList)
	{
		// The first button's top edge sits buttonPadding below the window's top.
		float _top = Utility.WindowSize.y * 0.5f - buttonPadding;
		foreach (CardData _card in _cardList) {
			GameObject _go = Instantiate(buttonPrefab) as GameObject;
			_go.transform.parent = scroll.transform;
			CardButton _button = _go.GetComponent<CardButton>();
			_button.picker = mPicker;
			_button.deleteMode = deleteMode;
			_button.cardData = _card;
			// With a 720-unit window, padding 10 and 80-unit buttons, _top starts at 350. The
			// first button centers at 310 and _top drops to 260; the second centers at 220.
			_go.transform.localPosition = new Vector3(0f, _top - _button.area.y * 0.5f);
			_top -= _button.area.y + buttonPadding;
			cardButtonList.Add(_button);
		}
		// In that example, two buttons leave _top at 170, so the content height is 360 - 170 =
		// 190, padding included.
		scroll.contentHeight = Utility.WindowSize.y * 0.5f - _top;
		draggedOnScroll();
	}

	public void makeFilteredCardButton(string _keyword)
	{
		List<CardData> _cardList = GameDataLoader.loader.getCardList(mPicker.heroType);
		// Contains is case-sensitive, and the empty keyword matches every card.
		makeCardButtonWithList(_cardList.FindAll(_card => _card.name.Contains(_keyword)));
	}

	public void draggedOnScroll()
	{
		float _half = Utility.WindowSize.y * 0.5f;
		foreach (CardButton _button in cardButtonList) {
			float _y = scroll.transform.localPosition.y + _button.transform.localPosition.y;
			float _halfButton = _button.area.y * 0.5f;
			// A button stays active while any part of it overlaps the window, from -half to half.
			_button.gameObject.SetActive(_y + _halfButton > -_half && _y - _halfButton < _half);
		}
	}

	public void touchedOnScroll()
	{
		Vector3 _pos = (Vector3)Utility.TouchedPosition() - scroll.transform.position;
		foreach (CardButton _button in cardButtonList) {
			if (deleteMode) {
				if (_button.deleteWhenTouched(_pos)) {
					deletePickedCardButtonClicked(_button.cardData);
					return;
				}
			}
			else if (_button.pressWhenTouched(_pos)) {
				return;
			}
		}
	}

	public virtual void deletePickedCardButtonClicked(CardData _cardData)
	{
		mPicker.removePickedCard(_cardData);
	}
}
