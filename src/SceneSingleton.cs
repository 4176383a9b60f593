using UnityEngine;

/// <summary>
/// The scene's one T: found in the scene, or made on an object of its own. After a scene reload
/// the old one compares equal to null, so the new scene's T is found.
/// </summary>
public class SceneSingleton<T> where T : MonoBehaviour {
	static T mInstance;

	public static T Instance
	{
		get {
			if (mInstance == null) {
				mInstance = Object.FindObjectOfType(typeof(T)) as T;
				if (mInstance == null) {
					mInstance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
			}
			return mInstance;
		}
	}
}
