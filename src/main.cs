/*
 * Opens a Flurry analytics session on start, logs a test event every 300 frames, and ends the
 * session when destroyed.
 */
using UnityEngine;

public class main : MonoBehaviour {
	private string FLURRY_API = "YOUR_FLURRY_API_KEY";
	
	void Start () {
		FlurryAgent.Instance.onStartSession(FLURRY_API);
	}
	
	void Update () {
		if(Time.frameCount % 300 == 0) {
			FlurryAgent.Instance.logEvent("test update");
		}
	}
	
	void OnDestroy() {
		FlurryAgent.Instance.onEndSession();
	}
}
