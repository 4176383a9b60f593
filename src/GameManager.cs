using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the game mode and the shown views; the Android back key goes to the view shown last.
/// </summary>
public class GameManager : MonoBehaviour {
	public EGameMode gameMode;

	List<IAndroidBackKeyAction> mViews = new List<IAndroidBackKeyAction>();

	public void addView(IAndroidBackKeyAction _view)
	{
		mViews.Remove(_view);
		mViews.Add(_view);
	}

	public void removeView(IAndroidBackKeyAction _view)
	{
		mViews.Remove(_view);
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape) && mViews.Count > 0) {
			mViews[mViews.Count - 1].BackKeyPressed();
		}
	}
}
