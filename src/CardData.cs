/*
 * Holds one card's gameplay stats and synergy tags, parsed from an XML node. A second XML node
 * later supplies the display text. The constructor reads the numeric fields, the per-hero tiers
 * and two synergy lists. setViewDataWithXml then adds the name, description, flavor and image
 * source, and checks that both nodes share an index. recalcCardValue starts equal to cardValue and
 * is the only value that can be set after construction.
 */
using System.Collections.Generic;
using System.Xml;

public class CardData
{
	private int mIndex;
	private string mName;
	private string mDescription;
	private string mFlavorText;
	private string mImageSrc;
	private ECardType mType;
	private ECardGradeType mGradeType;
	private int mManaCost;
	private int mDamage;
	private int mHealth;
	private int mDrawCount;
	private EHeroType mHeroType;
	private int mCardValue;
	private int mRecalcCardValue;
	/// <summary>
	/// Holds only heroes whose tier is above zero, so tierValue reports 0 for any other hero.
	/// </summary>
	private Dictionary<EHeroType,int> tierDic;
	private List<ESynergyType> synergyHaveList;
	private List<ESynergyType> synergyGetList;
	
	public CardData(XmlNode _n)
	{
		this.mIndex = Utility.XmlParseInt(_n, "index");
		this.mType = (ECardType)Utility.XmlParseInt(_n, "type");
		this.mGradeType = (ECardGradeType)Utility.XmlParseInt(_n, "grade");
		this.mManaCost = Utility.XmlParseInt(_n, "cost");
		this.mDamage = Utility.XmlParseInt(_n, "damage");
		this.mHealth = Utility.XmlParseInt(_n, "health");
		this.mDrawCount = Utility.XmlParseInt(_n, "draw");
		this.mHeroType = (EHeroType)Utility.XmlParseInt(_n, "hero");
		this.mCardValue = Utility.XmlParseInt(_n, "value");
		// Seeds the adjustable value with the base value, so it is valid before any recalculation.
		this.mRecalcCardValue = this.mCardValue;
		this.tierDic = new Dictionary<EHeroType,int>();
		// Reads tier_hero_N for each hero type after Common.
		for(EHeroType i=EHeroType.Common;i<EHeroType._CountOf_HeroType_;++i) {
			if(i == EHeroType.Common) continue;
			
			// For a hero type whose int value is 3, this reads the node named tier_hero_3.
			string nodeName = "tier_hero_" + ((int)i);
			int tierValue = Utility.XmlParseInt(_n, nodeName);
			if(tierValue > 0)
				this.tierDic.Add(i, tierValue);
		}
		this.synergyHaveList = new List<ESynergyType>();
		string haveData = Utility.XmlParseString(_n, "synergy_have");
		makeSynergyList(haveData, this.synergyHaveList);
		this.synergyGetList = new List<ESynergyType>();
		string getData = Utility.XmlParseString(_n, "synergy_get");
		makeSynergyList(getData, this.synergyGetList);
	}
	
	public void setViewDataWithXml(XmlNode _n)
	{
		int index = Utility.XmlParseInt(_n, "index");
		// A mismatch is only logged, and the text is still copied onto this card.
		if(this.mIndex != index)
			UnityEngine.Debug.LogWarning("INDEX ERROR: " + mIndex + " / " + index);
		
		this.mName = Utility.XmlParseString(_n, "name");
		this.mDescription = Utility.XmlParseString(_n, "desc");
		this.mFlavorText = Utility.XmlParseString(_n, "flavor");
		this.mImageSrc = Utility.XmlParseString(_n, "photo");
	}
	
	/// <summary>
	/// Parses a comma-separated list of synergy ids into the target list, and the single string "-"
	/// means none. For "2,x,-1,5" the list becomes 2 and 5, because unparsable and negative entries
	/// are skipped. Duplicate ids are kept.
	/// </summary>
	private void makeSynergyList(string _data, List<ESynergyType> _targetList)
	{
		if(_targetList != null)
			_targetList.Clear();
		if(_data.Equals("-") == false)
		{
			string[] list = _data.Split(',');
			
			foreach(string str in list)
			{
				int num = -1;
				if(int.TryParse(str, out num) && num >= 0)
				{
					_targetList.Add((ESynergyType)num);
				}
			}
		}
	}
	
	public int index
	{
		get { return mIndex; }
	}
	
	public string name
	{
		get { return mName; }
	}
	
	public string description
	{
		get { return mDescription; }
	}
	
	public string flavorText
	{
		get { return mFlavorText; }
	}
	
	public string imageSrc
	{
		get { return mImageSrc; }
	}
	
	public ECardType type
	{
		get { return mType; }
	}
	
	public ECardGradeType gradeType
	{
		get { return mGradeType; }
	}
	
	public int manaCost
	{
		get { return mManaCost; }
	}
	
	public int damage
	{
		get { return mDamage; }
	}
	
	public int health
	{
		get { return mHealth; }
	}
	
	public int drawCount
	{
		get { return mDrawCount; }
	}
	
	public EHeroType heroType
	{
		get { return mHeroType; }
	}
	
	public int cardValue
	{
		get { return mCardValue; }
	}
	
	public int recalcCardValue
	{
		get { return mRecalcCardValue; }
		set { mRecalcCardValue = value; }
	}

	public int tierValue(EHeroType _type)
	{
		if(tierDic.ContainsKey(_type) == false)
			return 0;
		return tierDic[_type];
	}
	
	/// <summary>
	/// Checks the synergy_have entries. synergyList instead returns the stored synergy_get list
	/// itself rather than a copy.
	/// </summary>
	public bool hasSynergy(ESynergyType _type)
	{
		return this.synergyHaveList.Contains(_type);
	}
	
	public List<ESynergyType> synergyList
	{
		get { return synergyGetList; }
	}
}
