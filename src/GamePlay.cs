/*
 * Declares a game-mode enum, named integer constants, and a struct holding a GameObject with
 * direction, scale and Y values.
 */
using UnityEngine;
 
   
	public enum GameMode
	{
		classic,
		arcade,
		time
	}
   
public enum SpriteInt
{
	bNormal = 2,
	bNormalSuccess = 0,
	rNormalFail = 1,
	bSpot = 3,
	rSpotFail = 5,
	bSpotSuccess = 6,

}
public struct eStruct{
	
	public GameObject go ;
	
	public string direction;
	public float ScaleXY ;
	public float posY ;
}
