/*
 * Holds one hero's type, class name, full name and short name, read from an XML node. The type is
 * the node's index field cast to EHeroType. Only the full name is passed through
 * Utility.lineChangeConvertedString.
 */
using System.Xml;

public class HeroData
{
	private EHeroType mType;
	private string mClassName;
	private string mHeroName;
	private string mHeroShortName;
	
	public HeroData(XmlNode _n)
	{
		this.mType = (EHeroType)Utility.XmlParseInt(_n, "index");
		this.mClassName = Utility.XmlParseString(_n, "class");
		this.mHeroName = Utility.lineChangeConvertedString(Utility.XmlParseString(_n, "name"));
		this.mHeroShortName = Utility.XmlParseString(_n, "name_short");
	}
	
	public EHeroType type
	{
		get { return mType; }
	}
	
	public string className
	{
		get { return mClassName; }
	}
	
	public string heroName
	{
		get { return mHeroName; }
	}
	
	public string heroShortName
	{
		get { return mHeroShortName; }
	}
}
