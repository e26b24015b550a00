/*
 * Fills in the result panel for a time-limited game: the number of items cleared (finishNum of the
 * TimeGameScript on TimeGameControl), the best count from UserData and the share amount. It shares
 * Exchange.gameCount with the classic panel, so the third result of either kind triggers
 * showTableScreen. The buttons either go home or send the record to openShareGame.
 */
using UnityEngine;

public class PanelTimeScript : MonoBehaviour {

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
		SceneControl = GameObject.Find("TimeGameControl");
		int tempNum = SceneControl.GetComponent<TimeGameScript>().finishNum;
		isNewScore = SceneControl.GetComponent<TimeGameScript>().isNewScore;
		thisTimeText.GetComponent<tk2dTextMesh>().text = tempNum.ToString();
		bestTimeText.GetComponent<tk2dTextMesh>().text = UserData.getInstance().getTimeRecord().ToString();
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
		// Here the record is the integer TimeRecord from PlayerPrefs, -1 when none is saved.
		string message = "3,"+"androidToUnity,"+PlayerPrefs.GetInt("TimeRecord",-1).ToString();
		
		jo.Call("openShareGame", message);
	}
	
}
