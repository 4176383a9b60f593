using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts scene 0 anew in English and drives it with the start's commands.
/// </summary>
public abstract class SceneTest {
	protected StringWriter mOutput = new StringWriter();

	protected SceneTest()
	{
		Localization.language = "English";
		Console.SetOut(mOutput);
		Scene.Start();
	}

	protected static void run(params string[] _lines)
	{
		foreach (string _line in _lines) Commands.Run(_line);
	}

	protected static T find<T>(string _path) where T : class
	{
		GameObject _go = GameObject.Find(_path);
		return _go == null ? null : _go.GetComponent<T>();
	}

	protected static bool shown(string _path)
	{
		return GameObject.Find(_path) != null;
	}

	/// <summary>
	/// Calculator or simulator, then the hero, then OK: the picker has slid in.
	/// </summary>
	protected static CardPicker openPicker(string _mode, int _hero)
	{
		run("click ModeSelector " + _mode + "ButtonClicked", "click HeroSelector/Hero" + _hero, "click HeroSelector okButtonClicked");
		return find<CardPicker>(_mode == "calc" ? "Calculator" : "Simulator");
	}

	/// <summary>
	/// Taps the finder's list at the UI position (x, y) of a button.
	/// </summary>
	protected static void touchList(string _scroll, float _x, float _y)
	{
		run("touch " + _scroll + " " + (_x + Screen.width / 2) + " " + (_y + Screen.height / 2));
	}
}
