/*
 * Failure panel for the classic and time modes: it shows the mode's title and best record, shares
 * the every-third-panel Android call with the arcade panel, and offers home or retry.
 */
using UnityEngine;

public class PanelFailScript : MonoBehaviour {

	public GameObject SceneControl;
	//显示的得分
	public GameObject bestTimeText;
	public GameObject bestTimeSprite;
	public GameObject title;
	public GameObject buttonBack;
	public GameObject buttonRetry;
	//设置界面标记
	private bool isNewScore;
	
	private void Start () {
		init ();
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

	/// <summary>
	/// Picks the title and record by Exchange.nextMode; in any other mode both stay as placed. The
	/// best-time text and sprite are hidden when the classic record equals 10000 or the time record
	/// equals 0. The classic record is cut to two decimals; the time record is shown as is.
	/// </summary>
	private void init(){
		if(Exchange.nextMode==(int)GameMode.classic){
			title.GetComponent<tk2dSprite>().SetSprite("classicTitle");
			Debug.Log(UserData.getInstance().getClassicRecord());
			if(UserData.getInstance().getClassicRecord()==10000f){
				bestTimeText.gameObject.SetActive(false);
				bestTimeSprite.gameObject.SetActive(false);
			}else{
				string best = CommonTools.interceptFloat (UserData.getInstance().getClassicRecord().ToString());
				bestTimeText.GetComponent<tk2dTextMesh>().text = best;
			}
		}

		if(Exchange.nextMode==(int)GameMode.time){
			title.GetComponent<tk2dSprite>().SetSprite("timeTitle");
			if(UserData.getInstance().getTimeRecord()==0){
				bestTimeText.gameObject.SetActive(false);
				bestTimeSprite.gameObject.SetActive(false);
			}else{
				bestTimeText.GetComponent<tk2dTextMesh>().text = UserData.getInstance().getTimeRecord().ToString();
			}
		}
	
	
	}

	private void onButtonBack(){
		Resources.UnloadUnusedAssets ();
		CommonTools.playEffect();
		Application.LoadLevel("home");
	}

	/// <summary>
	/// Retry goes through the help scene, which reloads the game from Exchange.nextMode, still
	/// holding this mode.
	/// </summary>
	private void onButtonRetry(){
		Resources.UnloadUnusedAssets ();
		CommonTools.playEffect();
		Application.LoadLevel("help");
	}

}
