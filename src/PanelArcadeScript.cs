/*
 * Arcade result panel: it reads the finished time from the scene's ArcadeGameControl object and
 * shows it with the stored best and the share reward. Every third result panel, counted together
 * with the fail panel, calls an Android activity method. The two buttons either share the record
 * through the Android activity or return home.
 */
using UnityEngine;

public class PanelArcadeScript : MonoBehaviour {

	public GameObject SceneControl;
	//显示的得分
	public GameObject thisTimeText;
	public GameObject bestTimeText;

	public GameObject shareText;
	public GameObject buttonYes;
	public GameObject buttonNo;
	
	//设置界面标记
	private bool isNewScore;

	private void Start () {
		init ();
		// gameCount is static, so it counts across panels and scene loads; at 3 it resets to 0 and
		// the call fires.
		Exchange.gameCount++;
		if(Exchange.gameCount>=3){
			Exchange.gameCount=0;
			AndroidJavaClass jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = jo.GetStatic<AndroidJavaObject>("currentActivity");
			currentActivity.Call ("showTableScreen",string.Empty);
		}
	}
	
	private void Update () {
	}

	private void init(){
		SceneControl=GameObject.Find("ArcadeGameControl");
		float thisTime = SceneControl.GetComponent<ArcadeGameScript>().gameTime;
		isNewScore = SceneControl.GetComponent<ArcadeGameScript>().isNewScore;
		string timeString = CommonTools.interceptFloat (thisTime.ToString ());
		thisTimeText.GetComponent<tk2dTextMesh>().text = timeString;
			timeString = CommonTools.interceptFloat (UserData.getInstance ().getArcadeRecord ().ToString ());
			bestTimeText.GetComponent<tk2dTextMesh> ().text = timeString;
			shareText.GetComponent<tk2dTextMesh>().text=UserData.getInstance().shareMoney.ToString();
	}
	

	private void onButtonNo(){
		Resources.UnloadUnusedAssets ();
		CommonTools.playEffect();
		Application.LoadLevel("home");
	}

	private void onButtonYes(){
		AndroidJavaClass jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = jo.GetStatic<AndroidJavaObject>("currentActivity");
		// The record is read straight from the PlayerPrefs key "ArcadeRecord", not through
		// UserData, and appended to the comma-separated argument.
		currentActivity.Call ("openShareGame", "3,androidToUnity,"+PlayerPrefs.GetFloat("ArcadeRecord",0).ToString());
	}

}
