/*
 * Holds one row of mana curve limits read from an XML node: for a mana value, a maximum count with
 * a reduce value and a minimum count with a boost value.
 */
using System.Xml;

public class ManaCurveData
{
	private int mIndex;
	private int mMana;
	private int mMaxCount;
	private int mMaxReduceValue;
	private int mMinCount;
	private int mMinBoostValue;

	public ManaCurveData(XmlNode _n)
	{
		mIndex = Utility.XmlParseInt(_n, "index");
		mMana = Utility.XmlParseInt(_n, "mana");
		mMaxCount = Utility.XmlParseInt(_n, "max");
		// over_max_value fills the reduce value and over_min_value the boost value. Every field is
		// read once and exposed read-only.
		mMaxReduceValue = Utility.XmlParseInt(_n, "over_max_value");
		mMinCount = Utility.XmlParseInt(_n, "min");
		mMinBoostValue = Utility.XmlParseInt(_n, "over_min_value");
	}

	public int index { get { return mIndex; } }
	public int mana { get { return mMana; } }
	public int maxCount { get { return mMaxCount; } }
	public int maxReduceValue { get { return mMaxReduceValue; } }
	public int minCount { get { return mMinCount; } }
	public int minBoostValue { get { return mMinBoostValue; } }
}
