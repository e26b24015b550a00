/*
 * Home screen: on start it calls the Android activity, then rescales the title and lays out a row
 * of four buttons to suit the screen's shape. The play handlers store the chosen mode in
 * Exchange.nextMode and load the help scene, which reads it; the other handlers call methods on
 * the Android activity.
 */
using UnityEngine;


public class HomeControlScript : MonoBehaviour {
	public GameObject goGoogleG;
	public GameObject goRank;
	public GameObject goGood;
	public GameObject goAD;
	public GameObject goTitle;
	public tk2dCameraAnchor ca;

	private void Start () {
		AndroidJavaClass jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = jo.GetStatic<AndroidJavaObject>("currentActivity");
		currentActivity.Call ("ShowAll",string.Empty);
		this.UIadaptation();
	}

	/// <summary>
	/// Compares the screen's width:height ratio with 640:960 by cross-multiplying. A relatively
	/// wider screen keeps scalex 1 and shrinks scaley; a narrower one keeps scaley 1 and shrinks
	/// scalex. For 720x1280, 960*720=691200 &lt; 640*1280=819200, so scaley=1 and
	/// scalex=691200/819200=0.84375.
	/// </summary>
	private void UIadaptation(){
		float designWidth=640;
		float designHight=960;
		float scalePhoneHW=designHight*Screen.width;
		float scaleDesignHW=designWidth*Screen.height;
		float scalex,scaley;
		if(scalePhoneHW>=scaleDesignHW){
			scalex=1f;
			scaley=scaleDesignHW/scalePhoneHW;
		}
		else{
			scaley=1;
			scalex=scalePhoneHW/scaleDesignHW;
		}

		float x,y;

		Vector3 v3 = new Vector3(scalex,scalex,1f);
		goTitle.gameObject.transform.localScale=v3;

		// The buttons are 120 wide in design units and the spare width (640-480) splits into five
		// gaps of 32, so the x values are button centres -228, -76, 76 and 228, times scalex; with
		// scalex 0.84375 the first is -192.375, stored as -1.92375 after the /100.
		float dis=(designWidth-480)/5;
		x=(-designWidth/2+dis+60)*scalex;
		// All four buttons share this y, 150 above the scaled bottom edge: -480*1+150 = -330,
		// stored as -3.3.
		y=-designHight/2*scaley+150;
		v3=new Vector3(x/100,y/100,goGoogleG.gameObject.transform.localPosition.z);
		goGoogleG.gameObject.transform.localPosition=v3;

		x=(-designWidth/2+dis*2+60+120)*scalex;
		v3=new Vector3(x/100,y/100,goRank.gameObject.transform.localPosition.z);
		goRank.gameObject.transform.localPosition=v3;

		x=(+designWidth/2-dis*2-60-120)*scalex;
		v3=new Vector3(x/100,y/100,goGood.gameObject.transform.localPosition.z);
		goGood.gameObject.transform.localPosition=v3;

		x=(+designWidth/2-dis-60)*scalex;
		v3=new Vector3(x/100,y/100,goAD.gameObject.transform.localPosition.z);
		goAD.gameObject.transform.localPosition=v3;
	}
	
	private void Update () {
	}

	private void onGoogleG(){
		AndroidJavaClass jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = jo.GetStatic<AndroidJavaObject>("currentActivity");
		currentActivity.Call ("openShareGame", "3,androidToUnity");
	}

	private void onRank(){
		AndroidJavaClass jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = jo.GetStatic<AndroidJavaObject>("currentActivity");
		currentActivity.Call ("openBack",string.Empty);
	}

	private void onGood(){
		AndroidJavaClass jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = jo.GetStatic<AndroidJavaObject>("currentActivity");
		currentActivity.Call ("openReview",string.Empty);
	}

	private void onAD(){
		CommonTools.playEffect();
		Debug.Log ("this is onAD");
	}

	private void onPlayClassic(){
		Resources.UnloadUnusedAssets ();
		CommonTools.playEffect();
		Exchange.nextMode = (int)GameMode.classic;
		Application.LoadLevel("help");
	}

	private void onPlayArcade(){
		Resources.UnloadUnusedAssets ();
		CommonTools.playEffect();
		Exchange.nextMode = (int)GameMode.arcade;
		Application.LoadLevel("help");
	}

	private void onPlayTime(){
		Resources.UnloadUnusedAssets ();
		CommonTools.playEffect();
		Exchange.nextMode = (int)GameMode.time;
		Application.LoadLevel("help");
	}

}
