/*
 * Runs one typed command against the live scene. Text from the first '#' onward is dropped, and
 * the rest is split on spaces and tabs. The commands show, wait and key back act on the engine
 * directly. Every other command looks up its second word as an active object path, then sends that
 * object the message a tap, press, touch, drag or text entry would send, and runs one second of
 * frames so the scene can react.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The typed commands, one a line ('#' starts a comment). Each acts as a tap, a drag or a key
/// would; then one second of frames runs.
/// </summary>
public static class Commands {
	public const int FramesPerSecond = 60;

	public static void Run(string _line)
	{
		string _command = _line.Split('#')[0];
		string[] _words = _command.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (_words.Length == 0) return;
		if (_words[0] == "show") {
			show();
			return;
		}
		if (_words[0] == "wait" && _words.Length == 2) {
			// Seconds become frames, truncated toward zero: wait 0.5 gives 30 frames, and wait
			// 0.01 gives none.
			EngineDriver.RunFrames((int)(number(_words[1]) * FramesPerSecond));
			return;
		}
		if (_words[0] == "key" && _words.Length == 2 && _words[1] == "back") {
			EngineDriver.HoldEscape();
			EngineDriver.RunFrames(FramesPerSecond);
			return;
		}
		GameObject _target = _words.Length > 1 ? GameObject.Find(_words[1]) : null;
		if (_target == null) {
			Console.WriteLine(_words.Length > 1 ? "no active object " + _words[1] : "unknown command: " + _line);
			return;
		}
		// The key joins the word with the word count, so click OkButton gives click2 and sends
		// OnClick, while click OkButton onOk gives click3 and sends onOk.
		switch (_words[0] + _words.Length) {
		case "click2":
		case "click3":
			_target.SendMessage(_words.Length == 3 ? _words[2] : "OnClick");
			break;
		case "press2":
			_target.SendMessage("OnPress", false);
			break;
		case "touch4":
			// This is set before OnClick so a receiver that reads the last touch sees these
			// coordinates.
			UICamera.lastTouchPosition = new Vector2(number(_words[2]), number(_words[3]));
			_target.SendMessage("OnClick");
			break;
		case "drag3":
			_target.SendMessage("OnDrag", new Vector2(0f, number(_words[2])));
			break;
		default:
			if (_words[0] != "type") {
				Console.WriteLine("unknown command: " + _line);
				return;
			}
			// Splitting into at most three parts keeps the typed text whole: type Finder/Search
			// fire ball gives fire ball.
			string[] _parts = _command.Trim().Split(new char[] { ' ', '\t' }, 3, StringSplitOptions.RemoveEmptyEntries);
			_target.GetComponent<UIInput>().value = _parts.Length == 3 ? _parts[2].Trim() : string.Empty;
			break;
		}
		EngineDriver.RunFrames(FramesPerSecond);
	}

	static float number(string _word)
	{
		// Invariant culture keeps '.' as the decimal point whatever the machine's locale.
		return float.Parse(_word, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Prints each active label, sprite and camera with its position in UI units.
	/// </summary>
	static void show()
	{
		foreach (GameObject _go in EngineDriver.Objects) {
			if (_go.activeInHierarchy == false) continue;
			string _path = _go.name;
			for (Transform _t = _go.transform.parent; _t != null; _t = _t.parent) _path = _t.gameObject.name + "/" + _path;
			Vector2 _pos = _go.transform.position;
			UILabel _label = _go.GetComponent<UILabel>();
			UISprite _sprite = _go.GetComponent<UISprite>();
			Camera _camera = _go.GetComponent<Camera>();
			if (_label != null) Console.WriteLine("label " + _path + " \"" + _label.text.Replace("\n", "\\n") + "\" " + _label.color + " at " + _pos);
			if (_sprite != null) Console.WriteLine("sprite " + _path + " '" + _sprite.spriteName + "' " + _sprite.width + "x" + _sprite.height + " alpha " + _sprite.alpha.ToString("0.###", CultureInfo.InvariantCulture) + " at " + _pos);
			if (_camera != null) Console.WriteLine("camera " + _path + " rect " + _camera.rect + " size " + _camera.orthographicSize.ToString(CultureInfo.InvariantCulture));
		}
	}
}
