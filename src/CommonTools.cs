/*
 * Shared helpers that cut a number string to two decimals for display and play sound effects
 * through the scene object named "AudioManager".
 */
using System;
using UnityEngine;

public class CommonTools : MonoBehaviour {

	/// <summary>
	/// Truncates rather than rounds, keeping at most two digits after the first '.'. For "12.3456"
	/// the dot is at 2 with 4 digits after it, so Substring(0,5) gives "12.34"; "7" and "7.5" come
	/// back unchanged.
	/// </summary>
	public static string interceptFloat(string str){
		int i = str.IndexOf (".");
		int length = str.Length;
		string returnStr = null;
		if (i == -1) {
			returnStr = str;
		} else {
			int a = length - (i+1);
			if(a<=2){
				returnStr = str;
			}else{
				returnStr = str.Substring(0,i+1+2);
			}
		}
		return returnStr;
	}

	public static void playEffect(){
		AudioManagerScript AMS = GameObject.Find("AudioManager").GetComponent<AudioManagerScript>();
		AMS.playEffect();
	}
	public static void playEffectError(){
		AudioManagerScript AMS = GameObject.Find("AudioManager").GetComponent<AudioManagerScript>();
		AMS.playEffectError();
	}
	public static void playEffectCheer(){
		AudioManagerScript AMS = GameObject.Find("AudioManager").GetComponent<AudioManagerScript>();
		AMS.playEffectCheer();
	}
}
