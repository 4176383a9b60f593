/*
 * Drives the card picker screens through the scene's command strings and checks the objects found
 * by path. It covers filling calculator slots from the finder, the best-slot highlight, picking,
 * the simulator's dealt round, finder search and cost jumps, deck removal and card button hit
 * tests. Each test depends on its step order, because a pick followed by "wait 1" ends the round
 * and empties or redeals the slots.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class DraftTests : SceneTest {
	/// <summary>
	/// Opens the finder for a slot and taps the list's n-th button twice: select, then pick.
	/// </summary>
	static void fillSlot(string _slot, int _button)
	{
		run("press " + _slot);
		// Rows are 90 units apart from y = 310 downward, so button 5 is touched at 310 − 450 =
		// −140 before touchList shifts it by half the screen.
		touchList("Finder/Scroll", 0f, 310f - 90f * _button);
		touchList("Finder/Scroll", 0f, 310f - 90f * _button);
	}

	[Fact]
	public void CalculatorRoundFillsScoresRemovesAndPicks()
	{
		CardPicker _picker = openPicker("calc", 1);
		fillSlot("Calculator/Slot0", 0);
		// Picking a card into the slot closes the finder.
		Assert.False(shown("Finder"));
		fillSlot("Calculator/Slot1", 5);
		fillSlot("Calculator/Slot2", 1);

		CardPickButton[] _slots = _picker.pickButtons;
		Assert.Equal(new[] { "Barley Mouse", "Oathsteel Saber", "Stable Page" }, System.Array.ConvertAll(_slots, _s => _s.cardData.name));
		// The saber's 80 is the top score of the three slots, so only its slot shows HighlightMax.
		Assert.Equal("80", find<UILabel>("Calculator/Slot1/Value").text);
		Assert.True(shown("Calculator/Slot1/HighlightMax"));
		Assert.False(shown("Calculator/Slot0/HighlightMax"));

		run("click Calculator/Slot1 removeCardButtonClicked");
		Assert.Null(_slots[1].cardData);
		// Clearing the top slot moves the highlight to the best card still dealt.
		Assert.True(shown("Calculator/Slot2/HighlightMax"));

		// Pressing a filled slot picks it. The card goes to pickedCardList, its cost's count in
		// manaCurveDic rises to 1, and the slot background turns red.
		run("press Calculator/Slot0");
		Assert.Equal(new List<CardData> { _slots[0].cardData }, _picker.pickedCardList);
		Assert.Equal(1, _picker.manaCurveDic[1]);
		Assert.Equal(Color.red, _slots[0].bgSprite.color);

		run("wait 1");
		// After the wait, the round is over and every slot is empty.
		Assert.All(_slots, _s => Assert.Null(_s.cardData));
	}

	[Fact]
	public void SimulatorRoundDealsHiddenValuesThatThePickReveals()
	{
		CardPicker _picker = openPicker("simulator", 2);
		CardPickButton[] _slots = _picker.pickButtons;
		CardData[] _dealt = System.Array.ConvertAll(_slots, _s => _s.cardData);
		// The three dealt cards are distinct, and their values stay hidden until a pick.
		Assert.Equal(3, new HashSet<CardData>(_dealt).Count);
		Assert.False(shown("Simulator/Slot0/Value"));

		run("press Simulator/Slot0");
		// One pick reveals the values on the other slots as well.
		Assert.True(shown("Simulator/Slot2/Value"));
		Assert.Equal(_dealt[0], Assert.Single(_picker.pickedCardList));

		run("wait 1");
		Assert.False(shown("Simulator/Slot0/Value"));
		// The next round hides the values again and deals only from the Witch's card list.
		Assert.All(_slots, _s => Assert.Contains(_s.cardData, GameDataLoader.loader.getCardList(EHeroType.Witch)));
	}

	[Fact]
	public void FinderSearchesByNameJumpsToACostAndClosesOnBack()
	{
		openPicker("calc", 2);
		run("press Calculator/Slot0", "type Finder/Search Owl");
		CardFinder _finder = find<CardFinder>("Finder");
		Assert.Equal("Ledger Owl", Assert.Single(_finder.cardButtonList).cardData.name);

		// A short window makes the list scroll: "o" lists costs 1, 3 and 8.
		find<UIRoot>("UI").manualHeight = 200;
		run("type Finder/Search o", "click Finder/Mana7");
		// Mana7 leaves the list at y = 80. After a drag, Mana2 returns it to the top at 0.
		Assert.Equal(80f, _finder.scroll.transform.localPosition.y);
		run("drag Finder/Scroll -1000", "click Finder/Mana2");
		Assert.Equal(0f, _finder.scroll.transform.localPosition.y);

		// The back key closes the finder and leaves the calculator in place.
		run("key back");
		Assert.False(shown("Finder"));
		Assert.True(shown("Calculator"));
	}

	[Fact]
	public void DeckListRemovesACardAfterConfirming()
	{
		CardPicker _picker = openPicker("calc", 1);
		fillSlot("Calculator/Slot0", 1);
		run("press Calculator/Slot0", "click Calculator myDeckButtonClicked");
		Assert.Single(find<DeckViewer>("Deck").cardButtonList);

		// x = 170 on the first row lands in the delete area (see the edge checks below), so a
		// confirmation naming the card opens.
		touchList("Deck/Scroll", 170f, 310f);
		Assert.Equal("Remove this card from the deck?\nStable Page", find<UILabel>("Deck/Popup/Desc").text);

		// Confirming removes the pick, brings the cost-1 count back to 0 and closes the deck view.
		run("click Deck/Popup okButtonClicked");
		Assert.Empty(_picker.pickedCardList);
		Assert.Equal(0, _picker.manaCurveDic[1]);
		Assert.False(shown("Deck"));
	}

	[Fact]
	public void CardButtonShowsTheCardAndHitTestsItsEdges()
	{
		openPicker("calc", 1);
		run("press Calculator/Slot0");
		CardButton _button = find<CardFinder>("Finder").cardButtonList[0];
		Assert.Equal("1", _button.manaLabel.text);
		Assert.Equal("Barley Mouse", _button.nameLabel.text);
		Assert.Equal(Utility.gradeColor(ECardGradeType.Default), _button.nameLabel.color);
		// The default grade colour has a red component of 165/255, compared to four decimal
		// places.
		Assert.Equal(165f / 255f, _button.nameLabel.color.r, 4);

		// The centre of the row is not a delete hit, but (200, 340) is. A press at x = 201 misses
		// without selecting, and a press at x = −200 hits and selects.
		Assert.False(_button.deleteWhenTouched(new Vector3(0f, 310f)));
		Assert.True(_button.deleteWhenTouched(new Vector3(200f, 340f)));
		Assert.False(_button.pressWhenTouched(new Vector3(201f, 310f)));
		Assert.False(_button.selected);
		Assert.True(_button.pressWhenTouched(new Vector3(-200f, 270f)));
		Assert.True(_button.selected);
	}
}
