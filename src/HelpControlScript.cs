using UnityEngine;

public class HelpControlScript : MonoBehaviour {
	void Start () {
	}
	
	void Update () {
	}

	/// <summary>
	/// If nextMode is not 0, 1 or 2, no scene is loaded.
	/// </summary>
	private void OnStart() {
		Resources.UnloadUnusedAssets ();
		CommonTools.playEffect();
		if(Exchange.nextMode==0){
			Application.LoadLevel("classicGame");
		}
		if(Exchange.nextMode==1){
			Application.LoadLevel("arcadeGame");
		}
		if(Exchange.nextMode==2){
			Application.LoadLevel("timeGame");
		}
	}

}
