/*
 * Keeps the player's coins, per-mode records and chosen effect sound in PlayerPrefs behind one
 * static instance, alongside fixed tuning values for the modes and shop. The private constructor
 * runs once when the static field is initialised and writes a starting value for each of its keys
 * that is still missing. Every getter and setter goes straight to PlayerPrefs and caches nothing.
 */
using UnityEngine;
public class UserData
{
	public int arcadeNum ;
	string CoinStr="Coin";
	string ClassicRecord="ClassicRecord";
	string ArcadeRecord="ArcadeRecord";
	string TimeRecord="TimeRecord";
	string EffectNum="EffectNum";
	public string language = "EN";

	public int effectSoundNumMax = 26 ;
	public int shareMoney = 100 ;

	public int classicNum =30 ;
	public float arcadeStepNum = 1.5f ;
	public float timeNum = 30 ;
	public int rocketNum =3 ;
	public int rocketMoney =600 ;
	public string effectStr = "piano/sound_" ;

	UserData(){
		if(PlayerPrefs.GetInt(CoinStr,-1)==-1){
			PlayerPrefs.SetInt(CoinStr, 0);
		}
		// The classic record starts at 10000 rather than 0, the same default its getter uses.
		if(PlayerPrefs.GetFloat(ClassicRecord,10000)==10000){
			PlayerPrefs.SetFloat(ClassicRecord, 10000);
		}
		if(PlayerPrefs.GetFloat(ArcadeRecord,0)==0){
			PlayerPrefs.SetFloat(ArcadeRecord, 0);
		}
		if(PlayerPrefs.GetInt(TimeRecord,-1)==-1){
			PlayerPrefs.SetInt(TimeRecord, 0);
		}
		if(PlayerPrefs.GetInt(EffectNum,-1)==-1){
			PlayerPrefs.SetInt(EffectNum, 0);
		}
	}
	private static UserData ud = new UserData ();

	public static UserData getInstance(){
		return ud;
	}

	public int getCurrentEffectSoundNum(){
		return  PlayerPrefs.GetInt(EffectNum,0);
	}

	public void setEffectSoundNum(int n){
		PlayerPrefs.SetInt(EffectNum,n );
	}

	//获得硬币数
	public int getCoin(){
		return PlayerPrefs.GetInt(CoinStr,0);
	}
	//设置硬币数
	public void setCoin(int c){
		PlayerPrefs.SetInt(CoinStr, c);
	}
	//增加硬币数
	public void addCoin(int c){
		// A negative amount lowers the balance here with no clamping to zero.
		PlayerPrefs.SetInt(CoinStr,c+PlayerPrefs.GetInt(CoinStr,0));
	}
	//减少硬币
	public void minCoin(int c){
		// Removing more than is held stores zero rather than a negative balance: with 50 stored,
		// minCoin(80) leaves 0.
		if(PlayerPrefs.GetInt(CoinStr,0)>=c){
			PlayerPrefs.SetInt(CoinStr,PlayerPrefs.GetInt(CoinStr,0)-c);
		}else{
			PlayerPrefs.SetInt(CoinStr,0);
		}
	}

	public float getClassicRecord(){
		return PlayerPrefs.GetFloat(ClassicRecord,10000);
	}
	public float getArcadeRecord(){
		return PlayerPrefs.GetFloat(ArcadeRecord,0);
	}
	public int getTimeRecord(){
		// The -1 default appears only if the key is absent, because the constructor has already
		// stored 0.
		return PlayerPrefs.GetInt(TimeRecord,-1);
	}
	public void setClassicRecord(float f){
		PlayerPrefs.SetFloat(ClassicRecord,f);
	}
	public void setArcadeRecord(float f){
		PlayerPrefs.SetFloat(ArcadeRecord,f);
	}
	public void setTimeRecord(int r){
		PlayerPrefs.SetInt(TimeRecord,r);
	}

}
