// Stand-in for the NGUI widget library: only the members that the scripts and the start call.
// Widgets hold their values; nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public Color color = Color.white;
	public int width = 100;
	public int height = 100;

	public float alpha {
		get { return color.a; }
		set { color.a = value; }
	}
}

public class UILabel : UIWidget {
	public string text = "";
}

public class UISprite : UIWidget {
	public string spriteName = "";
}

/// <summary>
/// A changed value is shown on the label and sent as functionName to eventReceiver.
/// </summary>
public class UIInput : MonoBehaviour {
	public UILabel label;
	public GameObject eventReceiver;
	public string functionName;
	string mValue = "";

	public string value {
		get { return mValue; }
		set {
			if (mValue == value) return;
			mValue = value;
			label.text = value;
			if (eventReceiver != null) eventReceiver.SendMessage(functionName);
		}
	}
}

public class UIButton : MonoBehaviour {
}

public class UIRoot : MonoBehaviour {
	public int manualHeight = 720;
}

public class UICamera : MonoBehaviour {
	public class MouseOrTouch {
		public Vector2 pos;
	}

	public static Vector2 lastTouchPosition;
	public static MouseOrTouch currentTouch;
}

public class UITweener : MonoBehaviour {
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut }

	public Method method;
	public bool steeperCurves;
	public string callWhenFinished;
	public GameObject eventReceiver;
	public float duration = 1f;
	protected float mElapsed = -1f;

	/// <summary>
	/// The eased share of the duration that has passed, from 0 to 1.
	/// </summary>
	protected float factor {
		get {
			float _f = Math.Min(1f, mElapsed / duration);
			if (method == Method.EaseInOut) {
				_f = _f * _f * (3f - 2f * _f);
				if (steeperCurves) _f = _f * _f * (3f - 2f * _f);
			}
			return _f;
		}
	}

	void Update() {
		if (mElapsed < 0f) return;
		mElapsed += Time.deltaTime;
		apply();
		if (mElapsed >= duration) {
			mElapsed = -1f;
			if (eventReceiver != null && callWhenFinished != null) eventReceiver.SendMessage(callWhenFinished, this);
		}
	}

	protected virtual void apply() { }
}

public class TweenPosition : UITweener {
	public Vector3 from;
	public Vector3 to;

	protected override void apply() {
		transform.localPosition = from + (to - from) * factor;
	}

	public static TweenPosition Begin(GameObject _go, float _duration, Vector3 _pos) {
		TweenPosition _tween = _go.GetComponent<TweenPosition>() ?? _go.AddComponent<TweenPosition>();
		_tween.from = _go.transform.localPosition;
		_tween.to = _pos;
		_tween.duration = _duration;
		_tween.mElapsed = 0f;
		return _tween;
	}
}

/// <summary>
/// Reads the text asset Localization: a CSV whose first row is KEY and the language names.
/// </summary>
public static class Localization {
	public static string language = "English";
	static string[] sLanguages;
	static Dictionary<string, string[]> sRows;

	public static string Get(string _key) {
		if (sRows == null) {
			sRows = new Dictionary<string, string[]>();
			TextAsset _asset = Resources.Load("Localization", typeof(TextAsset)) as TextAsset;
			foreach (string _line in _asset.text.Split('\n')) {
				string[] _cells = _line.TrimEnd('\r').Split(',');
				if (sLanguages == null) sLanguages = _cells;
				else sRows[_cells[0]] = _cells;
			}
		}
		int _column = Array.IndexOf(sLanguages, language);
		string[] _row;
		if (_column > 0 && sRows.TryGetValue(_key, out _row) && _column < _row.Length) return _row[_column];
		return _key;
	}
}
