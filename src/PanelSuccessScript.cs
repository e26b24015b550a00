/*
 * Fills in the result panel for a classic game: this run's time, the stored best time and the
 * share amount, read from the ClassicGameScript on the object named ClassicGameControl. Every
 * third result panel, counted in the shared Exchange.gameCount, calls showTableScreen on the
 * current Android activity. The No handler returns to the home scene; the Yes handler sends the
 * record to the activity's openShareGame.
 */
using UnityEngine;

public class PanelSuccessScript : MonoBehaviour {

	public GameObject SceneControl;
	
	public GameObject thisTimeText;
	public GameObject bestTimeText;
	public GameObject shareText;
	
	public GameObject buttonYes;
	public GameObject buttonNo;
	
	private bool isNewScore;
	
	void Start () {
		init();
		Exchange.gameCount++;
		if (Exchange.gameCount >= 3) {
			Exchange.gameCount = 0;
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			jo.Call("showTableScreen", string.Empty);
		}
	}
	
	void Update () {
	
	}
	
	void init () {
		SceneControl = GameObject.Find("ClassicGameControl");
		// init depends on the ClassicGameControl object being present in the scene when this panel
		// starts.
		isNewScore = SceneControl.GetComponent<ClassicGameScript>().isNewScore;
		
		float tempTime = SceneControl.GetComponent<ClassicGameScript>().gameTime;
		string thisTimeString = CommonTools.interceptFloat(tempTime.ToString());
		thisTimeText.GetComponent<tk2dTextMesh>().text = thisTimeString;
		
		thisTimeString = CommonTools.interceptFloat(UserData.getInstance().getClassicRecord().ToString());
		bestTimeText.GetComponent<tk2dTextMesh>().text = thisTimeString;
		
		shareText.GetComponent<tk2dTextMesh>().text = UserData.getInstance().shareMoney.ToString();
	}
	
	void onButtonNo () {
		Resources.UnloadUnusedAssets();
		CommonTools.playEffect();
		Application.LoadLevel ("home");
	}
	
	void onButtonYes () {
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		// The message joins a fixed prefix, a fixed tag and the classic record with commas; the
		// record is read straight from PlayerPrefs, with 10000 when none is saved.
		string message = "3,"+"androidToUnity,"+PlayerPrefs.GetFloat("ClassicRecord",10000).ToString();
		jo.Call("openShareGame", message);
	}
	
}
