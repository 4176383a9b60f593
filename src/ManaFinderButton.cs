using UnityEngine;

/// <summary>
/// Jumps the card finder's list to the first card of this mana cost.
/// </summary>
public class ManaFinderButton : MonoBehaviour {
	public int mana;
	public CardFinder finder;

	void OnClick()
	{
		finder.manaFinderClicked(this);
	}
}
