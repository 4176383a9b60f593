/*
 * Static helpers shared by the UI code. WindowSize gives the screen size in UI units from the
 * UIRoot's manualHeight, and the touch helpers convert pixels into centre-origin UI coordinates
 * with it. The XML helpers load "Row" elements from a Resources text asset or a string, and the
 * field parsers return 0, false or "-" instead of throwing. gradeColor maps a card grade to a name
 * colour.
 */
using UnityEngine;
using System.IO;
using System.Xml;

public class Utility : MonoBehaviour {
	public static bool logException = false;

	/// <summary>
	/// Height is fixed to manualHeight and width follows the screen aspect: 720 on a 1920x1080
	/// screen gives 1280x720. Without a UIRoot it returns zero.
	/// </summary>
	public static Vector2 WindowSize
	{
		get
		{
			UIRoot _root = FindObjectOfType(typeof(UIRoot)) as UIRoot;
			if (_root != null) {
				float _height = _root.manualHeight;
				float _width = Screen.width * _height / Screen.height;
				return new Vector2(_width, _height);
			}
			return Vector2.zero;
		}
	}

	/// <summary>
	/// Three quarters of the UI height, so 540 for a height of 720.
	/// </summary>
	public static float defaultMaxWidth
	{
		get {
			return WindowSize.y * 0.75f;
		}
	}

	public static XmlNodeList GetXmlNodeListAt(string _path)
	{
		var _res = Resources.Load(_path, typeof(TextAsset)) as TextAsset;
		MemoryStream _stream = new MemoryStream(_res.bytes);
		return GetXmlNodeListWithStream(_stream);
	}

	public static XmlNodeList GetXmlNodeListWithString(string _s)
	{
		byte[] _byte = System.Text.Encoding.UTF8.GetBytes(_s);
		MemoryStream _stream = new MemoryStream(_byte);
		return GetXmlNodeListWithStream(_stream);
	}

	static XmlNodeList GetXmlNodeListWithStream(MemoryStream _stream)
	{
		// The resolver is null on both the reader and the document, so external DTDs and entities
		// are not fetched.
		XmlReader _reader = new XmlTextReader(_stream) { XmlResolver = null };

		XmlDocument _doc = new XmlDocument();
		_doc.XmlResolver = null;
		_doc.Load(_reader);

		// Returns every element named Row at any depth; other element names are ignored.
		return _doc.GetElementsByTagName("Row");
	}

	/// <summary>
	/// A missing child element or non-numeric text falls into the catch and yields 0. The warning
	/// is logged only when logException is on.
	/// </summary>
	public static int XmlParseInt(XmlNode _node, string _key)
	{
		if (_node == null || _key == null) {
			return 0;
		}

		try {
			return int.Parse(_node[_key].InnerText);
		}
		catch (System.Exception e) {
			if (logException) {
				Debug.LogWarning("ERROR: " + _node[_key] + ", " + _key + " / " + e);
			}
		}

		return 0;
	}

	public static float XmlParseFloat(XmlNode _node, string _key)
	{
		if (_node == null || _key == null) {
			return 0f;
		}

		try {
			return float.Parse(_node[_key].InnerText);
		}
		catch (System.Exception e) {
			if (logException) {
				Debug.LogWarning("ERROR: " + _node[_key] + ", " + _key + " / " + e);
			}
		}

		return 0f;
	}

	/// <summary>
	/// Any nonzero integer is true, so "2" gives true, while "yes" fails to parse and gives false.
	/// </summary>
	public static bool XmlParseBool(XmlNode _node, string _key)
	{
		if (_node == null || _key == null) {
			return false;
		}
		
		int _value = XmlParseInt(_node, _key);
		if (_value == 0) {
			return false;
		}

		return true;
	}

	/// <summary>
	/// A missing element yields "-", which isParsedStringValid rejects along with null and the
	/// empty string.
	/// </summary>
	public static string XmlParseString(XmlNode _node, string _key)
	{
		string _result = null;

		try {
			_result = _node[_key].InnerText;
		}
		catch (System.Exception e) {
			if (logException) {
				Debug.LogWarning("ERROR: " + _node[_key] + ", " + _key + " / " + e);
			}
			_result = "-";
		}
		
		return _result;
	}

	public static bool isParsedStringValid(string _value)
	{
		if (_value == null) return false;
		if (_value.Equals(string.Empty)) return false;
		if (_value.Equals("-")) return false;
		return true;
	}

	public static string lineChangeConvertedString(string _origin) 
	{
		// "/" marks a line break, so "a/b" becomes two lines.
		return _origin.Replace("/", "\n");
	}

	/// <summary>
	/// The current touch wins over the last recorded touch position.
	/// </summary>
	public static Vector2 TouchedPosition()
	{
		Vector2 _pos = UICamera.lastTouchPosition;
		if (UICamera.currentTouch != null) {
			_pos = UICamera.currentTouch.pos;
		}
		
		return PositionInScreen(_pos);
	}
	
	/// <summary>
	/// Worked example: on a 1920x1080 screen with a 1280x720 UI, pixel (1920, 0) scales to (1280,
	/// 0), then shifts to (640, -360).
	/// </summary>
	static Vector2 PositionInScreen(Vector2 _pos)
	{
		Vector2 _converted = _pos;
		Vector2 _sizeInScreen = WindowSize;
		
		_converted.x *= _sizeInScreen.x / Screen.width;
		_converted.y *= _sizeInScreen.y / Screen.height;
		
		_converted.x -= _sizeInScreen.x * 0.5f;
		_converted.y -= _sizeInScreen.y * 0.5f;
		
		return _converted;
	}

	/// <summary>
	/// Channels are written on a 0–255 scale and divided by 255 afterwards. Grades without a case
	/// stay black, and only Invalid gets half alpha.
	/// </summary>
	public static Color gradeColor(ECardGradeType _grade)
	{
		Color _color = new Color(0f, 0f, 0f, 1f);
		switch (_grade) {
		case ECardGradeType.Default:
			_color.r = 165f;
			_color.g = 165f;
			_color.b = 165f;
			break;
		case ECardGradeType.Invalid:
		case ECardGradeType.Normal:
			_color.r = 255f;
			_color.g = 255f;
			_color.b = 255f;
			break;
		case ECardGradeType.Rare:
			_color.r = 0f;
			_color.g = 199f;
			_color.b = 255f;
			break;
		case ECardGradeType.Epic:
			_color.r = 255f;
			_color.g = 116f;
			_color.b = 255f;
			break;
		case ECardGradeType.Legendary:
			_color.r = 255f;
			_color.g = 149f;
			_color.b = 23f;
			break;
		}
		_color /= 255f;
		if (_grade != ECardGradeType.Invalid) {
			_color.a = 1f;
		}
		else {
			_color.a = 0.5f;
		}
		return _color;
	}
}
