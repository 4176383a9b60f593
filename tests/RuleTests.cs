/*
 * Checks the calculator's scoring rules and the data layer beneath it. score opens a calculator
 * for the hero, writes pickedCardList and one manaCurveDic entry directly, then asks slot 0's
 * calculateValue for one card. card looks a card up by index across the Knight and Witch lists.
 * The remaining tests cover language switching in the loader, XML cell fallbacks, synergy parsing
 * and grade colours.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using Xunit;

public class RuleTests : SceneTest {
	static CardData card(int _index)
	{
		List<CardData> _cards = GameDataLoader.loader.getCardList(EHeroType.Knight);
		_cards.AddRange(GameDataLoader.loader.getCardList(EHeroType.Witch));
		// List.Find returns null when neither hero list has the index.
		return _cards.Find(_c => _c.index == _index);
	}

	/// <summary>
	/// The calculator's first slot scores the card against the given deck and curve.
	/// </summary>
	static int score(int _index, EHeroType _hero, int[] _deck, int _cost = 0, int _curved = 0)
	{
		CardPicker _picker = openPicker("calc", (int)_hero);
		foreach (int _picked in _deck) _picker.pickedCardList.Add(card(_picked));
		// Only the one cost bucket is set. The defaults set cost 0 to a count of 0.
		_picker.manaCurveDic[_cost] = _curved;
		return _picker.pickButtons[0].calculateValue(card(_index), _hero);
	}

	[Theory]
	[InlineData(7, EHeroType.Knight, 80)]
	[InlineData(7, EHeroType.Witch, 70)]
	[InlineData(6, EHeroType.Witch, 60)]
	public void BaseValueIsAveragedWithTheHerosTier(int _index, EHeroType _hero, int _expected)
	{
		// Card 7 scores 80 for the Knight but 70 for the Witch, with no deck behind it.
		Assert.Equal(_expected, score(_index, _hero, new int[0]));
	}

	[Fact]
	public void SynergyCountsOncePerPickedCard()
	{
		// Against the deck {3, 3, 1}, card 8 is expected at its 57 plus two bonuses of 8.
		Assert.Equal(57 + 2 * 8, score(8, EHeroType.Knight, new[] { 3, 3, 1 }, 4, 3));
	}

	[Theory]
	[InlineData(new[] { 2 }, 65 + 8)]
	[InlineData(new[] { 11, 11 }, 65)]
	public void DrawIsWantedUntilThreeAreDrawn(int[] _deck, int _expected)
	{
		// One picked card 2 adds 8 to card 11's 65, but two picked copies of card 11 add nothing.
		Assert.Equal(_expected, score(11, EHeroType.Witch, _deck, 5, 2));
	}

	[Theory]
	[InlineData(0, 40 + 2 * 4)]
	[InlineData(2, 40)]
	[InlineData(5, 40 - 2 * 6)]
	public void ManaCurveBoostsTheShortCostAndCutsTheFullOne(int _curved, int _expected)
	{
		// For card 1 at cost 1, a count of 0 adds 8, a count of 2 leaves 40, and a count of 5
		// takes off 12.
		Assert.Equal(_expected, score(1, EHeroType.Knight, new[] { 5 }, 1, _curved));
	}

	[Fact]
	public void LoaderGivesNamesInTheChosenLanguage()
	{
		GameDataLoader _loader = GameDataLoader.loader;
		Assert.Equal("Rime Hex", card(10).name);
		Assert.Equal("Morwen", _loader.getHeroData(EHeroType.Witch).heroName);
		Assert.Null(_loader.getHeroData(EHeroType.Common));
		// Knight cards come back in a fixed order that is not sorted by index. Common has no hero
		// data.
		Assert.Equal(new[] { 1, 9, 2, 4, 3, 7, 8, 6, 5 }, _loader.getCardList(EHeroType.Knight).ConvertAll(_c => _c.index));

		Localization.language = "Russian";
		// changeLanguage reloads card and hero names for the language set just before it.
		_loader.changeLanguage();
		Assert.Equal("Инейное проклятие", card(10).name);
		Assert.Equal("Морвен", _loader.getHeroData(EHeroType.Witch).heroName);
	}

	[Fact]
	public void XmlCellsFallBackAndSynergyListsDropBadEntries()
	{
		XmlNode _row = Utility.GetXmlNodeListWithString("<T><Row><index>4</index><cost>x</cost><synergy_have>2,x,-1,5</synergy_have></Row></T>")[0];
		// A non-numeric or missing int cell gives 0, and a missing string cell gives "-".
		Assert.Equal(0, Utility.XmlParseInt(_row, "cost"));
		Assert.Equal(0, Utility.XmlParseInt(_row, "health"));
		Assert.Equal("-", Utility.XmlParseString(_row, "name"));
		Assert.Empty(Utility.GetXmlNodeListWithString("<T><Item /></T>"));

		CardData _card = new CardData(_row);
		Assert.Equal(4, _card.index);
		// From "2,x,-1,5", types 2 and 5 are kept and the invalid entries are dropped. synergyList
		// is still empty for this row.
		Assert.True(_card.hasSynergy((ESynergyType)2) && _card.hasSynergy((ESynergyType)5));
		Assert.False(_card.hasSynergy((ESynergyType)1));
		Assert.Empty(_card.synergyList);
	}

	[Fact]
	public void GradeColours()
	{
		Assert.Equal(new Color(1f, 1f, 1f, 0.5f), Utility.gradeColor(ECardGradeType.Invalid));
		Assert.Equal(new Color(0f, 199f / 255f, 1f, 1f), Utility.gradeColor(ECardGradeType.Rare));
		// Invalid is half-transparent white, and an out-of-range grade falls back to black.
		Assert.Equal(Color.black, Utility.gradeColor((ECardGradeType)9));
	}
}
