/*
 * Help screen whose start handler loads the game scene matching Exchange.nextMode, which the home
 * screen sets before loading this scene.
 */
using UnityEngine;

public class HelpControlScript : MonoBehaviour {
	void Start () {
	}
	
	void Update () {
	}

	private void OnStart() {
		Resources.UnloadUnusedAssets ();
		CommonTools.playEffect();
		// A mode value matching none of the three, such as the initial -1, loads nothing.
		if(Exchange.nextMode==(int)GameMode.classic){
			Application.LoadLevel("classicGame");
		}
		if(Exchange.nextMode==(int)GameMode.arcade){
			Application.LoadLevel("arcadeGame");
		}
		if(Exchange.nextMode==(int)GameMode.time){
			Application.LoadLevel("timeGame");
		}
	}

}
