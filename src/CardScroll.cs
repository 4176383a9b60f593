using UnityEngine;
using System;

/// <summary>
/// The content object of a card list: dragging moves it up and down inside its bounds, a tap goes
/// to the maker's hit test.
/// </summary>
public class CardScroll : MonoBehaviour {
	public CardButtonMaker maker;
	public float contentHeight;

	/// <summary>
	/// Keeps y between the top (0) and the content height less the window height.
	/// </summary>
	public Vector3 positionInside(Vector3 _pos)
	{
		_pos.y = Math.Max(0f, Math.Min(_pos.y, contentHeight - Utility.WindowSize.y));
		return _pos;
	}

	void OnDrag(Vector2 _delta)
	{
		Vector3 _pos = transform.localPosition;
		_pos.y += _delta.y * Utility.WindowSize.y / Screen.height;
		transform.localPosition = positionInside(_pos);
		maker.draggedOnScroll();
	}

	void OnClick()
	{
		maker.touchedOnScroll();
	}
}
