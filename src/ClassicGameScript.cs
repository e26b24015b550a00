/*
 * Runs the classic mode: a column of four sprites, each pointing one way, where the player swipes
 * in the direction of the middle sprite while a timer runs, until a move counter reaches zero.
 * Update turns a single-finger swipe into a direction for InputDirection. InputDirection locks
 * input, scores the move, swaps the held sprite's image and starts iTween moves. Their completion
 * callbacks arrive in onMoveDownOver, which counts them and, once all have arrived, shifts the
 * slots down, creates a new top sprite with creatE and either unlocks input or shows an end panel.
 * The rocket path (onRocket, autoMoveDown) reuses the same counter from a different start value so
 * its callbacks can be told apart, and a lower time counts as a better record.
 */
using System;
using System.Collections;
using UnityEngine;

public class ClassicGameScript : MonoBehaviour {

	public GameObject text_num;//计数框

	public Vector2 Touchfirst=Vector2.zero, Touchsecond=Vector2.zero;//第一次点击的位置；第二次点击的位置

	public GameObject button_rocket;
	//运行时生成的
	public GameObject eGO;//实例几号Go
	/// <summary>
	/// The four slots each hold a sprite and the direction it requires; previous sits lowest,
	/// nextnext highest, and only go and direction move between slots when they shift.
	/// </summary>
	private eStruct previousE;//消失的e
	private eStruct currentE;//手上拿着的e
	private eStruct nextE;//下一个e
	private eStruct nextnextE;//下下一个e

	private bool isPC;

	public GameObject boom;

	//几号e的移动参数
	private float previousY;
	private float currentY;
	private float nextY;
	private float nextnextY;
	//几号的缩放参数
	private float previousS;
	private float currentS;
	private float nextS;
	private float nextnextS;

	/// <summary>
	/// A normal step makes six callbacks (three TweenGO calls, each with a move and a scale), so it
	/// ends at 6; a rocket step starts at 10 and makes four, so it ends at 14.
	/// </summary>
	private int moveDownNum;//移动动画是否播放完整记录

	/// <summary>
	/// False while a step animates or a panel is up; Update then ignores the end of a swipe.
	/// </summary>
	private bool isCanTouch;//可以接收forwardcontrol

	//弹出界面用
	public GameObject panelSuccessLow;
	public GameObject panelSuccessHigh;
	public GameObject panelSuccessLowEN;
	public GameObject panelSuccessHighEN;
	public GameObject panelFail;
	public GameObject panelFailEN;
	//游戏需要
	private int startNum=5;//几步上手指，默认5
	private bool isTimerRun;//游戏计时开启
	public float gameTime;//记录时间
	/// <summary>
	/// Steps left in the current rocket chain; reloaded from UserData by startGame and by each
	/// onRocket.
	/// </summary>
	private int rocketNum=3;//自动点击的的次数
	public bool isNewScore;//新记录标记
	/// <summary>
	/// Set once the touch reports Moved, so a touch that never moved is not read as a swipe.
	/// </summary>
	private bool isTouchMove;
	private bool isFail;

	private void Start () {
		startGame();
	}

	/// <summary>
	/// Builds the slot value for order 0 to 3. Order 0 only records the lowest slot's height and
	/// scale and makes no GameObject, so previousE.go starts empty. Other orders clone eGO and pick
	/// its sprite with big, since Random.Range(2,4) gives 2 or 3.
	/// </summary>
	private eStruct creatE(int order){
		GameObject createItem=null;
		int big = UnityEngine.Random.Range (2, 4);//正常大小随机2,3;2大3小
		//首2尾0
		if (order!=0) {
			createItem = Instantiate (eGO, this.gameObject.transform.localPosition, this.gameObject.transform.localRotation);	
			if(big==(int)SpriteInt.bSpot){
				createItem.GetComponent<tk2dSprite>().SetSprite((int)SpriteInt.bSpot);
			}
			if(big==(int)SpriteInt.bNormal){
				createItem.GetComponent<tk2dSprite>().SetSprite((int)SpriteInt.bNormal);
			}

		}
		// i is 1 to 4 (the upper bound is excluded) and picks a rotation; the direction follows
		// the rotation when big is bNormal and is the opposite one otherwise, e.g. i=2 (180°)
		// gives "left" for bNormal and "right" for the other sprite.
		int i= UnityEngine.Random.Range (1, 5);

		eStruct create = new eStruct();
		create.direction="left";create.ScaleXY=1f;
		if (i == 1) {
			if (order!=0) {
				createItem.gameObject.transform.eulerAngles=new Vector3(0,0,90);
				create.go = createItem;
			}
		
			if (big == (int)SpriteInt.bNormal) {
				create.direction = "up";
			} else {
				create.direction = "down";
			}
		}
		if(i==2)
		{
			if (order!=0) {
				createItem.gameObject.transform.eulerAngles=new Vector3(0,0,180);
				create.go = createItem;
			}
		
			if (big == (int)SpriteInt.bNormal) {
				create.direction = "left";
			} else {
				create.direction = "right";
			}
		}
		if(i==3)
		{
			if(order!=0){
				createItem.gameObject.transform.eulerAngles=new Vector3(0,0,270);
				create.go = createItem;
			}
		
			if (big == (int)SpriteInt.bNormal) {
				create.direction = "down";
			} else {
				create.direction = "up";
			}
		}
		if (i == 4) {
			if (order!=0) {
				createItem.gameObject.transform.eulerAngles=new Vector3(0,0,0);
				create.go = createItem;
			}
			if (big == (int)SpriteInt.bNormal) {
				create.direction = "right";
			} else {
				create.direction = "left";
			}
		}

		if (order == 0) {
			previousS = 0.2f;previousY=-2.76f;
			create.posY=previousY;
			create.ScaleXY = 0.2f;
		}
		// Orders 1 to 3 also move the clone to its slot's height and scale, keeping the x and z it
		// was spawned with.
		if (order == 1) {
			create.go.transform.localScale=new Vector3(0.85f,0.85f,1);
			currentS = 0.85f;currentY=-0.54f;
			create.go.transform.localPosition=new Vector3(create.go.transform.localPosition.x,currentY,create.go.transform.localPosition.z);
			create.posY=currentY;
			create.ScaleXY = 0.85f;
		}
		if (order == 2) {
			create.go.transform.localScale=new Vector3(0.4f,0.4f,1);
			nextS = 0.4f;nextY=1.764f;
			create.go.transform.localPosition=new Vector3(create.go.transform.localPosition.x,nextY,create.go.transform.localPosition.z);
			create.posY=nextY;
			create.ScaleXY = 0.4f;
		}
		if (order == 3) {
			create.go.transform.localScale=new Vector3(0.15f,0.15f,1);
			nextnextS = 0.15f;nextnextY=3.36f;
			create.go.transform.localPosition=new Vector3(create.go.transform.localPosition.x,nextnextY,create.go.transform.localPosition.z);
			create.posY=nextnextY;
			create.ScaleXY = 0.15f;
		}

		return create;

	}


	private void Update () {
		// The timer runs before the input gate, so time keeps counting while input is locked.
		gameTimer ();

		// A touch's Began and Moved are read while input is locked too, so a swipe begun during a
		// slide keeps its own start point; only its end waits for input.
		if(isCanTouch||(Input.touchCount==1&&Input.GetTouch(0).phase!=TouchPhase.Ended)){
			if(isPC){
				if(Input.GetMouseButton(0))
				{
					Debug.Log (Input.GetAxis("Mouse X"));
					startNum--;
					text_num.GetComponent<tk2dTextMesh> ().text = startNum.ToString ();
				}
			}else{
				//判断触摸开始
				if(Input.touchCount==1){
					if(Input.GetTouch(0).phase == TouchPhase.Began){
						Touchfirst=Input.GetTouch(0).position;
						isTouchMove=false;
						Debug.Log(Input.GetTouch(0).position);
						Debug.Log("Began");}}
			
				//触摸结束
				if(Input.touchCount==1){
					if(Input.GetTouch(0).phase == TouchPhase.Ended){
						if(isTouchMove==false){return;}
						// Swipes that start below y=150 or in the top 200 px are dropped; touch y
						// counts up from the bottom of the screen.
						if(Touchfirst.y<150||Touchfirst.y>=Screen.height-200){return;}
						Touchsecond=Input.GetTouch(0).position;
				
						Debug.Log(Input.GetTouch(0).position);
						Debug.Log("Ended");
				
						if(Touchfirst.Equals(Touchsecond))
							{Debug.Log("unmoved");}
					
						else{//第一种划法：二次点击的左右上下，绝对值大的那个
							// The larger axis wins, ties go horizontal and a zero component counts
							// as positive: a swipe of (30, -80) gives |30| < |80| and y < 0, so
							// "down".
							Vector2 distance=Touchsecond-Touchfirst;
							if(Mathf.Abs(distance.x)>=Mathf.Abs(distance.y))
							{
								if(distance.x>=0)
								{Debug.Log("Right");InputDirection("right");}
								else
								{Debug.Log("Left");InputDirection("left");}
							}
							else{
								if(distance.y>=0)
								{Debug.Log("Up");InputDirection("up");}
								else
								{Debug.Log("Down");InputDirection("down");}
							}
						}
					}}
		
				if(Input.touchCount==1){
					if(Input.GetTouch(0).phase == TouchPhase.Moved){
						isTouchMove=true;
						Debug.Log("Moved");
					}}
			
			}
		}
	}


	/// <summary>
	/// Input and the rocket button stay locked until onMoveDownOver ends the step. A match scores
	/// and a mismatch sets isFail; either way the lowest sprite is destroyed, the held one gets a
	/// success or fail image and three tweens start, so the fail panel waits for the animation.
	/// </summary>
	private void InputDirection(string dr){
		isCanTouch = false;
		button_rocket.GetComponent<tk2dButton> ().enabled = false;
		//判断现在拿的instance的方向是否正确
		if (dr.Equals (currentE.direction)) {
			CommonTools.playEffect();
			startNum--;
			//游戏结束
			if (startNum == 0) {
				isTimerRun = false;
				Debug.Log (gameTime);
				float record = UserData.getInstance().getClassicRecord();
				Debug.Log (record);
				// Records are times, so a smaller gameTime beats the stored one.
				if(record>gameTime){
					isNewScore = true;
					UserData.getInstance().setClassicRecord(gameTime);
				}
				text_num.GetComponent<tk2dTextMesh> ().text = startNum.ToString ();
				popSuccess();
			} else {
				text_num.GetComponent<tk2dTextMesh> ().text = startNum.ToString ();
			}
			if(previousE.go==null){}
			else{
				Destroy (previousE.go);
			}
			// Any id other than bNormal gets the spot variant of the success image.
			int spriteId = currentE.go.GetComponent<tk2dSprite> ().spriteId;
			if(spriteId==(int)SpriteInt.bNormal){
					currentE.go.GetComponent<tk2dSprite>().SetSprite((int)SpriteInt.bNormalSuccess);

			}else{
					currentE.go.GetComponent<tk2dSprite>().SetSprite((int)SpriteInt.bSpotSuccess);
			}

			TweenGO (1);
			TweenGO (2);
			TweenGO (3);
		}
		else
		{
			isFail=true;
			CommonTools.playEffectError();
			if(previousE.go==null){}
			else{
				Destroy (previousE.go);
			}
			int spriteId = currentE.go.GetComponent<tk2dSprite> ().spriteId;
			if(spriteId==(int)SpriteInt.bNormal){
				currentE.go.GetComponent<tk2dSprite>().SetSprite((int)SpriteInt.rNormalFail);
			}else{
				currentE.go.GetComponent<tk2dSprite>().SetSprite((int)SpriteInt.rSpotFail);
			}
			TweenGO (1);
			TweenGO (2);
			TweenGO (3);
		}
	}

	/// <summary>
	/// Slot 1 moves the held sprite down to the previous slot, 2 moves next into current and 3
	/// moves nextnext into next, each scaling to the target over t seconds. One table drives both
	/// MoveTo and ScaleTo, so each call yields two onMoveDownOver callbacks.
	/// </summary>
	private void TweenGO(int i,float t=0.1f){
		Hashtable ht = new Hashtable ();
		ht.Add ("easeType",iTween.EaseType.linear);
		ht.Add ("time",t);
		ht.Add ("oncomplete","onMoveDownOver");
		ht.Add ("oncompleteparams","end");
		ht.Add ("oncompletetarget",this.gameObject);
		//向下运动
		if (i == 1) {
			Vector3 position = new Vector3 (0, previousY, 0);
			Vector3 scale = new Vector3 (previousS, previousS, 1);
			ht.Add ("position", position);
			ht.Add ("scale", scale);
			iTween.MoveTo(currentE.go, ht);
			iTween.ScaleTo(currentE.go, ht);
		}
		if(i==2){
			Vector3 position = new Vector3 (0, currentY, 0);
			Vector3 scale = new Vector3 (currentS, currentS, 1);
			ht.Add ("position", position);
			ht.Add ("scale", scale);
			iTween.MoveTo(nextE.go, ht);
			iTween.ScaleTo(nextE.go, ht);
		}
		if(i==3){
			Vector3 position = new Vector3 (0, nextY, 0);
			Vector3 scale = new Vector3 (nextS, nextS, 1);
			ht.Add ("position", position);
			ht.Add ("scale", scale);
			iTween.MoveTo(nextnextE.go, ht);
			iTween.ScaleTo(nextnextE.go, ht);
		}
	}

	/// <summary>
	/// iTween calls this through the oncomplete name, once per finished move or scale.
	/// </summary>
	private void onMoveDownOver(string str){
		moveDownNum++;
		if (moveDownNum == 6) {//正常动画结束
			// The old held sprite becomes the lowest one, destroyed by the next swipe, and a fresh
			// sprite fills the top slot.
			previousE.go=currentE.go;
			previousE.direction=currentE.direction;
			currentE.go=nextE.go;
			currentE.direction=nextE.direction;
			nextE.go=nextnextE.go;
			nextE.direction=nextnextE.direction;
			nextnextE=creatE(3);
			moveDownNum = 0;
			// At zero the success panel is already up from InputDirection, so input just stays
			// locked.
			if(startNum==0)
			{isCanTouch=false;}
			else if(isFail)
			{
				isTimerRun=false;
				Vector3 position = new Vector3(0f, 0f, -1f);
				if(UserData.getInstance().language.Equals("CN"))
					Instantiate(panelFail, position, this.gameObject.transform.localRotation);
				else
					Instantiate(panelFailEN, position, this.gameObject.transform.localRotation);
			}
			else
				{button_rocket.GetComponent<tk2dButton> ().enabled = true;
				isCanTouch = true;}
		}
		if (moveDownNum == 14)
		{//有自动点的动画结束
			// In a rocket step the held sprite was destroyed in autoMoveDown, so previousE is left
			// as it was.
			currentE.go=nextE.go;
			currentE.direction=nextE.direction;
			nextE.go=nextnextE.go;
			nextE.direction=nextnextE.direction;
			nextnextE=creatE(3);
			if (startNum == 0) {
				isTimerRun = false;
				Debug.Log(gameTime);
				float record = UserData.getInstance().getClassicRecord();
				Debug.Log (record);
				if(record>gameTime){
					isNewScore = true;
					UserData.getInstance().setClassicRecord(gameTime);
				}
				popSuccess();
			} else {
				// While rocket steps remain, the counter goes back to 10 and the next step starts;
				// with rocketNum 3 there are three autoMoveDown calls, each ending at 14, unless
				// startNum hits zero first.
				if(rocketNum==0){
					moveDownNum=0;
					isCanTouch=true;
					button_rocket.GetComponent<tk2dButton> ().enabled = true;
				}else{
					moveDownNum = 10;
					autoMoveDown ();
				}
			}
		}
	}

	/// <summary>
	/// Loads the move and rocket counts from UserData and fills all four slots before enabling
	/// input and the timer.
	/// </summary>
	private void startGame(){
		rocketNum=UserData.getInstance().rocketNum;
		startNum=UserData.getInstance().classicNum;
		text_num.GetComponent<tk2dTextMesh> ().text = startNum.ToString ();
		currentE=creatE (1);
		nextE=creatE (2);
		nextnextE=creatE (3);
		previousE=creatE (0);
		isCanTouch = true;
		isTimerRun = true;
	}

	/// <summary>
	/// Picks the high-score or plain success panel, in its CN or other-language version, spawned at
	/// z -1.
	/// </summary>
	private void popSuccess(){
		Vector3 position = new Vector3(0f, 0f, -1f);
		if (isNewScore) {
			CommonTools.playEffectCheer();
			if(UserData.getInstance().language.Equals("CN"))
				Instantiate(panelSuccessHigh, position, this.gameObject.transform.localRotation);
			else
				Instantiate(panelSuccessHighEN, position, this.gameObject.transform.localRotation);
		} else {
			if(UserData.getInstance().language.Equals("CN"))
				Instantiate(panelSuccessLow, position, this.gameObject.transform.localRotation);
			else
				Instantiate(panelSuccessLowEN, position, this.gameObject.transform.localRotation);
		}
	}

	private void gameTimer(){
		if(isTimerRun){
			gameTime+=Time.deltaTime;
		}
	}

	/// <summary>
	/// With enough coins, pays rocketMoney, locks input and starts a rocket chain at counter 10;
	/// otherwise calls a Java method on the current Android activity.
	/// </summary>
	private void onRocket(){
		if(UserData.getInstance().getCoin()>=UserData.getInstance().rocketMoney){
			button_rocket.GetComponent<tk2dButton> ().enabled = false;
			UserData.getInstance().minCoin(UserData.getInstance().rocketMoney);
			isCanTouch = false;
			moveDownNum = 10;
			rocketNum=UserData.getInstance().rocketNum;
			autoMoveDown ();
		}
		else{
			AndroidJavaClass jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = jo.GetStatic<AndroidJavaObject>("currentActivity");
			currentActivity.Call ("showDodingPay","androidToUnity");
		}
	}

	/// <summary>
	/// One rocket step: counts a move, shows boom at the held slot's height, removes the held
	/// sprite and slides the two upper sprites down over 0.3 s, whose four callbacks take
	/// moveDownNum from 10 to 14.
	/// </summary>
	private void autoMoveDown(){
		rocketNum--;
		startNum--;
		text_num.GetComponent<tk2dTextMesh> ().text = startNum.ToString ();
		Vector3 position = new Vector3(0f, currentY, -2);
		Instantiate (boom, position, this.gameObject.transform.localRotation);
		Destroy (currentE.go);
		TweenGO (2,0.3f);
		TweenGO (3,0.3f);
	}

	private void OnEnable() {
	}

	private void OnDisable() {
	}
}
