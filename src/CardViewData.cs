/*
 * Holds the display text for one card, read from an XML node's index, name, desc and flavor
 * fields. The image source is not read from the node; it is the index as a string, so index 12
 * gives "12".
 */
using System.Xml;

public class CardViewData
{
	private int mIndex;
	private string mName;
	private string mDescription;
	private string mFlavorText;
	private string mImageSrc;
	
	public CardViewData(XmlNode _n)
	{
		this.mIndex = Utility.XmlParseInt(_n, "index");
		this.mName = Utility.XmlParseString(_n, "name");
		this.mDescription = Utility.XmlParseString(_n, "desc");
		this.mFlavorText = Utility.XmlParseString(_n, "flavor");
		this.mImageSrc = this.mIndex.ToString();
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
}
