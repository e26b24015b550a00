/*
 * Runs the time-limited mode: the player swipes in the direction each item asks for, and the count
 * of cleared items grows until a countdown ends. Items sit in four slots, previous, current, next
 * and nextnext, each with a fixed height and scale. After every swipe, iTween slides the upper
 * items down one slot, and the completion callbacks shift the slots and spawn a new top item.
 * moveDownNum counts those callbacks, telling swipe moves (which count to 6) from booster moves
 * (10 to 14). The timer, the swipe handler and the callbacks share isCanTouch, isTimeOver,
 * isAutoMove and isFail to decide when input reopens and which panel appears.
 */
using UnityEngine;
using System.Collections;

public class TimeGameScript : MonoBehaviour {
	
	public GameObject text_num;
	public GameObject button_rocket;
	
	public GameObject eGO;
	public GameObject boom;
	
	public GameObject panelTimeLow;
	public GameObject panelTimeHigh;
	
	public GameObject panelTimeLowEN;
	public GameObject panelTimeHighEN;
	public GameObject panelFail;
	public GameObject panelFailEN;
	
	/// <summary>
	/// The four slots, bottom to top; previous holds no object at start, and afterwards the item
	/// that just left current, which is destroyed on the next swipe.
	/// </summary>
	private eStruct previousE;
	private eStruct currentE;
	private eStruct nextE;
	private eStruct nextnextE;
	
	private bool isPC = false;
	
	/// <summary>
	/// Target heights and scales of the slots, set by creatE and used by TweenGO as tween
	/// endpoints.
	/// </summary>
	private float previousY;
	private float currentY;
	private float nextY;
	private float nextnextY;
	
	private float previousS;
	private float currentS;
	private float nextS;
	private float nextnextS;
	
	private int startNum = 5;
	/// <summary>
	/// Counts iTween completion callbacks. A swipe moves three items with two tweens each, so it
	/// ends at 6; a booster step starts from 10 and moves two items, so it ends at 14.
	/// </summary>
	private int moveDownNum = 0;
	private bool isCanTouch = false;
	private bool isTimerRun = false;
	
	public float gameTime = 0;
	public bool isNewScore = false;
	
	public Vector2 Touchfirst = Vector2.zero;
	public Vector2 Touchsecond = Vector2.zero;
	
	public int finishNum = 0;
	
	/// <summary>
	/// Booster steps left in the current run; refilled from UserData on each purchase.
	/// </summary>
	private int rocketNum = 3;
	/// <summary>
	/// Set once by the timer; after that the callbacks never reopen input.
	/// </summary>
	private bool isTimeOver = false;
	private bool isTouchMove = false;	//当前是否有移动
	/// <summary>
	/// True while a booster run goes on. If the time runs out meanwhile, the timer leaves the
	/// result to the queue logic, which shows it when the run ends.
	/// </summary>
	private bool isAutoMove = false;	//火箭状态下时间走完的后续逻辑
	/// <summary>
	/// Set by a wrong swipe; the fail panel appears once the slide finishes.
	/// </summary>
	private bool isFail = false;
	
	
	void Start () {
		startGame();
	}
	
	/// <summary>
	/// Builds one slot entry. Random.Range(2,4) gives 2 or 3, and the sprite is changed only where
	/// that equals SpriteInt.bSpot or SpriteInt.bNormal. A random quarter turn sets the rotation.
	/// With the bNormal sprite, 90° means up, 180° left, 270° down and 0° right; with any other
	/// sprite each maps to the opposite direction, so 180° means right.
	/// </summary>
	eStruct creatE(int order) {
		GameObject tempE = null;
				int methodRandom = Random.Range(2,4);
				if (order != 0) {
					tempE = Object.Instantiate(eGO,gameObject.transform.localPosition,gameObject.transform.localRotation);
					if (methodRandom == (int)SpriteInt.bSpot) {
						tempE.GetComponent<tk2dSprite>().SetSprite((int)SpriteInt.bSpot);
					}
				if (methodRandom == (int)SpriteInt.bNormal) {
						tempE.GetComponent<tk2dSprite>().SetSprite((int)SpriteInt.bNormal);
					}
				}
				int nr = Random.Range(1,5);
				eStruct tempStruct = new eStruct();
				tempStruct.direction = "left";
				tempStruct.ScaleXY = 1;
				if (nr == 1) {
					if (order != 0) {
						tempE.gameObject.transform.eulerAngles  = new Vector3(0,0,90);
						tempStruct.go = tempE;
					}
					if (methodRandom == (int)SpriteInt.bNormal) {
						tempStruct.direction = "up";
					}else {
						tempStruct.direction = "down";
					}
				}
				if (nr == 2) {
					if (order != 0) {
						tempE.gameObject.transform.eulerAngles = new Vector3(0,0,180);
						tempStruct.go = tempE;
					}
					if (methodRandom == (int)SpriteInt.bNormal) {
						tempStruct.direction = "left";
					}else {
						tempStruct.direction = "right";
					}
				}
				if (nr == 3) {
					if (order != 0) {
						tempE.gameObject.transform.eulerAngles = new Vector3(0,0,270);
						tempStruct.go = tempE;
					}
					if (methodRandom == (int)SpriteInt.bNormal) {
						tempStruct.direction = "down";
					}else {
						tempStruct.direction = "up";
					}
				}
				if (nr == 4) {
					if (order != 0) {
						tempE.gameObject.transform.eulerAngles = new Vector3(0,0,0);
						tempStruct.go = tempE;
					}
					if (methodRandom == (int)SpriteInt.bNormal) {
						tempStruct.direction = "right";
					}else {
						tempStruct.direction = "left";
					}
				}
				// Order 0 leaves go unset, so the previous slot starts without an object and only
				// its height and scale are recorded.
				if (order == 0) {
					previousS = 0.2f;
					previousY = -2.76f;
					tempStruct.posY = previousY;
					tempStruct.ScaleXY = 0.2f;
				}
				// Orders 1 to 3 place and scale the new object in its slot and refresh that slot's
				// fields; creatE(3) runs again on every shift with the same values.
				if (order == 1) {
					tempStruct.go.gameObject.transform.localScale = new Vector3(0.85f,0.85f,1);
					currentS = 0.85f;
					currentY = -0.54f;
					tempStruct.go.gameObject.transform.localPosition = new Vector3(tempStruct.go.gameObject.transform.localPosition.x,currentY,tempStruct.go.gameObject.transform.localPosition.z);
					tempStruct.posY = currentY;
					tempStruct.ScaleXY = 0.85f;
				}
				if (order == 2) {
					tempStruct.go.gameObject.transform.localScale = new Vector3(0.4f,0.4f,1);
					nextS = 0.4f;
					nextY = 1.764f;
					tempStruct.go.gameObject.transform.localPosition = new Vector3(tempStruct.go.gameObject.transform.localPosition.x,nextY,tempStruct.go.gameObject.transform.localPosition.z);
					tempStruct.posY = nextY;
					tempStruct.ScaleXY = 0.4f;
				}
				if (order == 3) {
					tempStruct.go.gameObject.transform.localScale = new Vector3(0.15f,0.15f,1);
					nextnextS = 0.15f;
					nextnextY = 3.36f;
					tempStruct.go.gameObject.transform.localPosition = new Vector3(tempStruct.go.gameObject.transform.localPosition.x,nextnextY,tempStruct.go.gameObject.transform.localPosition.z);
					tempStruct.posY = nextnextY;
					tempStruct.ScaleXY = 0.15f;
				}
				return tempStruct;		
	}
	
	void Update () {
		gameTimer();
		// A touch's Began and Moved are read while input is locked too, so a swipe begun during a
		// slide keeps its own start point; only its end waits for input.
		if (isCanTouch || (Input.touchCount == 1 && Input.GetTouch(0).phase != TouchPhase.Ended)) {
			if (isPC) {
				if (Input.GetMouseButton(0)) {
					Debug.Log(Input.GetAxis("Mouse X"));
					startNum--;
					text_num.GetComponent<tk2dTextMesh>().text = startNum.ToString();
				}
			}else{
				if (Input.touchCount == 1)
		        {
		            if (Input.GetTouch(0).phase == TouchPhase.Began)
		            { 
						// A new touch clears the moved flag, so a tap with no Moved phase is
						// ignored on release.
						isTouchMove = false;
						Touchfirst = Input.GetTouch(0).position;
						Debug.Log(Input.GetTouch(0).position);
						Debug.Log("Began");
					}
				}
				if (Input.touchCount == 1)
		        {
		            if (Input.GetTouch(0).phase == TouchPhase.Ended)
		            { 
						if (!isTouchMove) {
							return;
						}
						// Swipes that start within 150 pixels of the bottom or 200 of the top are
						// dropped; screen y grows upward.
						if (Touchfirst.y < 150 || Touchfirst.y >= (Screen.height - 200)) {
							return;
						}
						Touchsecond = Input.GetTouch(0).position;
						Debug.Log(Input.GetTouch(0).position);
						Debug.Log("Ended");
						if (Touchfirst.Equals(Touchsecond)) {
							Debug.Log("unmoved");
						}
						else {
							// The larger component wins, with ties going horizontal and a zero
							// component counting as positive. For a swipe of (40, -90), |y| is
							// larger and y is negative, so it reads as down.
							Vector2 sub = Touchsecond - Touchfirst;
							if (Mathf.Abs(sub.x)>= Mathf.Abs(sub.y)) {
								if (sub.x >= 0) {
									Debug.Log("Right");
									InputDirection("right");
								}else{
									Debug.Log("Left");
									InputDirection("left");
								}
							}else {
								if (sub.y >= 0) {
									Debug.Log("Up");
									InputDirection("up");
								}else {
									Debug.Log("Down");
									InputDirection("down");
								}
							}
						}
					}
				}
				if (Input.touchCount == 1) {
					if (Input.GetTouch(0).phase == TouchPhase.Moved) {
						isTouchMove = true;
						Debug.Log("Moved");
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Locks input and the booster button until the slide ends. A match adds to finishNum and shows
	/// the success sprite; a miss sets isFail and shows the fail sprite. Either way the old
	/// previous object is destroyed and three items slide down, and their six callbacks shift the
	/// slots.
	/// </summary>
	void InputDirection(string dr) {
		isCanTouch = false;
		button_rocket.GetComponent<tk2dButton>().enabled = false;
		if (dr.Equals(currentE.direction)) {
			CommonTools.playEffect();
			finishNum++;
			if (previousE.go == null) {
				
			}else{
				Object.Destroy(previousE.go);
			}
			// Any sprite other than bNormal is treated as the spot variant.
			int eSpriteId = currentE.go.GetComponent<tk2dSprite>().spriteId;
			if (eSpriteId == (int)SpriteInt.bNormal) {
				currentE.go.GetComponent<tk2dSprite>().SetSprite((int)SpriteInt.bNormalSuccess);
			}else {
				currentE.go.GetComponent<tk2dSprite>().SetSprite((int)SpriteInt.bSpotSuccess);
			}
			TweenGO(1,0.1f);
					TweenGO(2,0.1f);
					TweenGO(3,0.1f);
		}else {
			isFail = true;
			CommonTools.playEffectError();
			if (previousE.go == null) {
				
			}else{
				Object.Destroy(previousE.go);
			}
			int eSpriteId = currentE.go.GetComponent<tk2dSprite>().spriteId;
			if (eSpriteId == (int)SpriteInt.bNormal) {
				currentE.go.GetComponent<tk2dSprite>().SetSprite((int)SpriteInt.rNormalFail);
			}else {
				currentE.go.GetComponent<tk2dSprite>().SetSprite((int)SpriteInt.rSpotFail);
			}
			TweenGO(1,0.1f);
					TweenGO(2,0.1f);
					TweenGO(3,0.1f);
		}
	}
	
	/// <summary>
	/// One hashtable drives both MoveTo and ScaleTo, so each call yields two onMoveDownOver
	/// callbacks. Step 1 moves current into the previous slot, step 2 moves next into current, and
	/// step 3 moves nextnext into next.
	/// </summary>
	void TweenGO(int i,float t=0.1f) {
		Hashtable ht = new Hashtable();
                    ht.Add("easeType", iTween.EaseType.linear);
                    ht.Add("time", t);
                    ht.Add("oncomplete", "onMoveDownOver");
                    ht.Add("oncompleteparams", "end");
                    ht.Add("oncompletetarget", this.gameObject);
                    Vector3 pVec;
					Vector3 sVec;
                    if (i == 1) {
                        pVec = new Vector3(0, previousY, 0);
						sVec = new Vector3(previousS,previousS,1);
                        ht.Add("position", pVec);
						ht.Add("scale", sVec);
                        iTween.MoveTo(currentE.go, ht);
						iTween.ScaleTo(currentE.go, ht);
                    }
                    if (i == 2) {
                        pVec = new Vector3(0, currentY, 0);
						sVec = new Vector3(currentS,currentS,1);
                        ht.Add("position", pVec);
						ht.Add("scale", sVec);
                        iTween.MoveTo(nextE.go, ht);
						iTween.ScaleTo(nextE.go, ht);
                    }
                    if (i == 3) {
                        pVec = new Vector3(0, nextY, 0);
						sVec = new Vector3(nextS,nextS,1);
                        ht.Add("position", pVec);
						ht.Add("scale", sVec);
                        iTween.MoveTo(nextnextE.go, ht);
						iTween.ScaleTo(nextnextE.go, ht);
                    }
	}
	
	void onMoveDownOver(string str) {
		moveDownNum++;
		if (moveDownNum == 6) {
			
			// Shifts every entry down one slot; the old current becomes previous and is destroyed
			// on the next swipe.
			previousE.go = currentE.go;
			previousE.direction = currentE.direction;
			
			currentE.go = nextE.go;
			currentE.direction = nextE.direction;
			
			nextE.go = nextnextE.go;
			nextE.direction = nextnextE.direction;
			
			nextnextE = creatE(3);
			
			moveDownNum = 0;
			// Once time has run out the timer has already shown the result, so nothing reopens
			// here.
			if (isTimeOver) {
				
			}else{
				if (isFail) {	//fail popup
					// Stopping the timer keeps gameTimer from later reaching zero and showing a
					// result panel as well.
					isTimerRun = false;
					Vector3 iVec = new Vector3(0,0,-1);
					if (UserData.getInstance().language.Equals("CN")) {
						Object.Instantiate(panelFail,iVec,gameObject.transform.localRotation);
					}else {
						Object.Instantiate(panelFailEN,iVec,gameObject.transform.localRotation);
					}
					
				}else{
					button_rocket.GetComponent<tk2dButton>().enabled = true;
					isCanTouch = true;
				}
			}
		}
		// A booster step is done. The current object was destroyed in autoMoveDown, so previous is
		// left alone and only the upper entries shift.
		if (moveDownNum == 14) {
			currentE.go = nextE.go;
			currentE.direction = nextE.direction;
			
			nextE.go = nextnextE.go;
			nextE.direction = nextnextE.direction;
			
			nextnextE = creatE(3);
			// While booster steps remain, the counter goes back to 10 for another step; with
			// rocketNum 3 that gives three steps and three more cleared items.
			if (rocketNum != 0) {
				moveDownNum = 10;
				autoMoveDown();
			}else {
				// Time ran out during the booster run, so the record check and result panel that
				// gameTimer skipped happen here.
				if (isTimeOver) {
					Debug.Log(finishNum);
					int record = UserData.getInstance().getTimeRecord();
					Debug.Log(record);
					if(record < finishNum) {
					isNewScore = true;
					UserData.getInstance().setTimeRecord(finishNum);
				}
					popSuccess();
				}else {
					isAutoMove = false;
					moveDownNum = 0;
					button_rocket.GetComponent<tk2dButton>().enabled = true;
					isCanTouch = true;
				}
			}
		}
	}
	
	/// <summary>
	/// Takes the booster count and starting time from UserData and fills slots 1 to 3 with objects
	/// and slot 0 with an empty entry. Only then does it open input and start the countdown.
	/// </summary>
	void startGame() {
		rocketNum = UserData.getInstance().rocketNum;
		gameTime = UserData.getInstance().timeNum;
		text_num.GetComponent<tk2dTextMesh>().text = CommonTools.interceptFloat(gameTime.ToString());
		currentE = creatE(1);
		nextE = creatE(2);
		nextnextE = creatE(3);
		previousE = creatE(0);
		isCanTouch = true;
		isTimerRun = true;
	}
	
	/// <summary>
	/// Shows the high-score panel with a cheer when isNewScore is set, otherwise the normal result
	/// panel. It uses the non-EN prefab for language "CN" and the EN prefab otherwise; z = -1
	/// places it in front.
	/// </summary>
	void popSuccess() {
		Vector3 pVec = new Vector3(0,0,-1);
		if (isNewScore) {
			CommonTools.playEffectCheer();
			if (UserData.getInstance().language.Equals("CN")) {
				Object.Instantiate(panelTimeHigh,pVec,gameObject.transform.localRotation);
			}else {
				Object.Instantiate(panelTimeHighEN,pVec,gameObject.transform.localRotation);
			}
			
		}else {
			if (UserData.getInstance().language.Equals("CN")) {
				Object.Instantiate(panelTimeLow,pVec,gameObject.transform.localRotation);
			}else {
				Object.Instantiate(panelTimeLowEN,pVec,gameObject.transform.localRotation);
			}
			
		}
	}
	
	/// <summary>
	/// Counts gameTime down by the frame time while the timer runs. On reaching zero it shows "0.0"
	/// and locks input and the booster. Unless a booster run is going, it saves finishNum as the
	/// new record when it is strictly greater and shows the result.
	/// </summary>
	void gameTimer() {
		if (isTimerRun) {
			gameTime = gameTime - Time.deltaTime;
			text_num.GetComponent<tk2dTextMesh>().text = CommonTools.interceptFloat(gameTime.ToString());
			if (gameTime <= 0) {
				text_num.GetComponent<tk2dTextMesh>().text = "0.0";
				isTimeOver = true;
				isTimerRun = false;
				isCanTouch = false;
				button_rocket.GetComponent<tk2dButton>().enabled = false;
				if (isAutoMove) {
					
				}else {
					Debug.Log(finishNum);
					int record = UserData.getInstance().getTimeRecord();
					Debug.Log(record);
					if(record < finishNum) {
					isNewScore = true;
					UserData.getInstance().setTimeRecord(finishNum);
				}
					popSuccess();
				}
			}
		}
	}
	
	/// <summary>
	/// Buys a booster run when the coins cover rocketMoney: the price is deducted, input is locked
	/// and rocketNum is refilled before the first step. Otherwise it calls showDodingPay on the
	/// Android activity.
	/// </summary>
	void onRocket () {
		if (UserData.getInstance().getCoin() >= UserData.getInstance().rocketMoney) {
			button_rocket.GetComponent<tk2dButton>().enabled = false;
			UserData.getInstance().minCoin(UserData.getInstance().rocketMoney);
			isCanTouch = false;
			isAutoMove = true;
			// Starting at 10 keeps booster callbacks away from the swipe branch at 6.
			moveDownNum = 10;
			rocketNum = UserData.getInstance().rocketNum;
			autoMoveDown();
		}else {
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
			string message = "androidToUnity";
			jo.Call("showDodingPay", message);
		}
	}
	
	/// <summary>
	/// Runs one booster step: it counts the current item as cleared, spawns the boom effect at the
	/// current slot and destroys its object. It then slides next and nextnext down over 0.3 s,
	/// giving four callbacks.
	/// </summary>
	void autoMoveDown () {
		rocketNum--;
		finishNum++;
		Vector3 bVec = new Vector3(0,currentY,-2);
		Object.Instantiate(boom,bVec,gameObject.transform.localRotation);
		Object.Destroy(currentE.go);
		TweenGO(2,0.3f);
		TweenGO(3,0.3f);
	}
}
