/*
 * Persistent bootstrap object: it loads the home scene, sends showExitAD to the Android activity
 * on Escape, and adds coins from string amounts.
 */
using UnityEngine;

public class androidToUnityScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Application.LoadLevel("home");
	
	}

	void Awake() 
		{
		DontDestroyOnLoad(this.gameObject);
		}
	
	// Update is called once per frame
	void Update () 
	{
				if (Input.GetKeyDown (KeyCode.Escape)) {
						AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
						AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
						jo.Call ("showExitAD", new object[]{string.Empty});

				}
	}

	public static void GetCoinShare(string c){
		// If the string is not numeric, int.Parse throws and the stored balance stays unchanged;
		// the key matches UserData's coin key.
		PlayerPrefs.SetInt("Coin" ,int.Parse(c)+PlayerPrefs.GetInt("Coin",0));
	}
	
	public static void GetCoin(string c){
		PlayerPrefs.SetInt("Coin" ,int.Parse(c)+PlayerPrefs.GetInt("Coin",0));
	}

}
