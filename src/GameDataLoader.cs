/*
 * Parses the game's data tables once and answers lookups on them. Awake publishes itself as the
 * static loader and reads the card, mana curve and synergy tables through Utility. changeLanguage
 * then builds the hero table and writes each card's view text for the current language into the
 * existing CardData objects. Other scripts reach the loader through loader, so they depend on this
 * Awake having run.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

/// <summary>
/// Loads the data tables from Resources/Data when the scene starts; the hero and card texts follow
/// Localization.language.
/// </summary>
public class GameDataLoader : MonoBehaviour {
	public static GameDataLoader loader;

	List<CardData> mCardList;
	List<ManaCurveData> mManaCurveList;
	Dictionary<ESynergyType, int> mSynergyDic;
	Dictionary<EHeroType, HeroData> mHeroDic;

	void Awake()
	{
		loader = this;

		mCardList = new List<CardData>();
		foreach (XmlNode _n in Utility.GetXmlNodeListAt("Data/card")) {
			mCardList.Add(new CardData(_n));
		}

		mManaCurveList = new List<ManaCurveData>();
		foreach (XmlNode _n in Utility.GetXmlNodeListAt("Data/mana_curve")) {
			mManaCurveList.Add(new ManaCurveData(_n));
		}

		mSynergyDic = new Dictionary<ESynergyType, int>();
		foreach (XmlNode _n in Utility.GetXmlNodeListAt("Data/synergy")) {
			// A repeated index overwrites the earlier value.
			mSynergyDic[(ESynergyType)Utility.XmlParseInt(_n, "index")] = Utility.XmlParseInt(_n, "value");
		}

		changeLanguage();
	}

	/// <summary>
	/// Reloads the hero and card texts in Localization.language.
	/// </summary>
	public void changeLanguage()
	{
		mHeroDic = new Dictionary<EHeroType, HeroData>();
		// The table name carries the language, as in Data/hero_English.
		foreach (XmlNode _n in Utility.GetXmlNodeListAt("Data/hero_" + Localization.language)) {
			HeroData _hero = new HeroData(_n);
			mHeroDic[_hero.type] = _hero;
		}

		foreach (XmlNode _n in Utility.GetXmlNodeListAt("Data/card_view_" + Localization.language)) {
			int _index = Utility.XmlParseInt(_n, "index");
			foreach (CardData _card in mCardList) {
				// Every card with this index takes the text; a card without a row keeps the text
				// it had.
				if (_card.index == _index) {
					_card.setViewDataWithXml(_n);
				}
			}
		}
	}

	/// <summary>
	/// The neutral cards and the hero's own, in mana-cost order.
	/// </summary>
	public List<CardData> getCardList(EHeroType _heroType)
	{
		// OrderBy is stable, so cards of equal cost keep their table order.
		return mCardList.Where(_card => _card.heroType == EHeroType.Common || _card.heroType == _heroType)
			.OrderBy(_card => _card.manaCost).ToList();
	}

	public ManaCurveData getManaCurveData(int _cost)
	{
		return mManaCurveList.Find(_data => _data.mana == _cost);
	}

	public int synergyValue(ESynergyType _type)
	{
		int _value = 0;
		// A missing type counts as 0.
		mSynergyDic.TryGetValue(_type, out _value);
		return _value;
	}

	public HeroData getHeroData(EHeroType _type)
	{
		HeroData _hero = null;
		mHeroDic.TryGetValue(_type, out _hero);
		return _hero;
	}

	public void showAds(bool _value)
	{
		GetComponent<AdMobMaker>().setMainBannerVisible(_value);
	}
}
