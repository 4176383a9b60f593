using UnityEngine;

public class ResolutionFix : MonoBehaviour {
	public 		UISprite[]			sprite_list;	

	// Use this for initialization
	void Start () {
		for(int i=0; i<sprite_list.Length; i++) {
			// Plus two pixels so edges overlap, avoiding gaps from rounding.
			sprite_list[i].width	= (int)Utility.WindowSize.x + 2;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
