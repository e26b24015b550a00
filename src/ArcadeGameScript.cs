/*
 * Runs a timed arcade swipe game: sprites sit in four fixed slots, and the player must swipe in
 * the direction the current slot asks for before a per-step time limit runs out, with elapsed
 * seconds as the score. Update turns touches into a direction for InputDirection. On a match it
 * tweens every sprite down one slot; on a miss or timeout it ends the game, saves a new record and
 * shows a result panel after a pulse animation. iTween completion callbacks drive the flow:
 * onMoveDownOver counts them, shifts the four eStruct slots once all have arrived and reopens
 * input. A paid rocket skips several sprites through the same counter.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ArcadeGameScript : MonoBehaviour
{
    public GameObject text_num;
    public GameObject eGO;
    public GameObject boom;
    public GameObject button_rocket;
    public GameObject panelFinishLow;
    public GameObject panelFinishHigh;
    public GameObject panelFinishLowEN;
    public GameObject panelFinishHighEN;

    /// <summary>
    /// Four slots from bottom to top, each holding a sprite object and the direction it needs;
    /// previousE starts with no object and gets one at the first shift.
    /// </summary>
    eStruct previousE;
    eStruct currentE;
    eStruct nextE;
    eStruct nextnextE;

    bool isPC = false;

    /// <summary>
    /// Slot Y positions set by creatE: previous -2.76, current -0.54, next 1.764 and nextnext 3.36.
    /// TweenGO moves objects to these positions.
    /// </summary>
    float previousY;
    float currentY;
    float nextY;
    float nextnextY;

    /// <summary>
    /// Slot scales matching the Y values (0.2, 0.85, 0.4 and 0.15), so the current sprite is the
    /// largest.
    /// </summary>
    float previousS;
    float currentS;
    float nextS;
    float nextnextS;

    /// <summary>
    /// Counts onMoveDownOver calls. Each TweenGO fires two of them (move and scale), so a swipe
    /// step ends at 6 and a rocket step runs from 10 to 14.
    /// </summary>
    int moveDownNum = 0;

    int scaleNum = 0;

    /// <summary>
    /// True only while a swipe may be judged; it is cleared when a step starts moving and set again
    /// when the shift finishes.
    /// </summary>
    bool isCanTouch = false;

    /// <summary>
    /// isTimerRun drives the score clock; isStepRun drives the per-step countdown.
    /// </summary>
    bool isTimerRun = false;
    bool isStepRun = false;
    public float gameTime = 0;

    /// <summary>
    /// Seconds spent on the current step, compared against stepLimit, which startGame reads from
    /// UserData.
    /// </summary>
    float stepTime = 0;
    float stepLimit = 0;

    /// <summary>
    /// Set when the final time beats the saved record; popSuccess uses it to pick the high-score
    /// panel.
    /// </summary>
    public bool isNewScore = false;

    int startNum = 5;

    /// <summary>
    /// Screen positions where a touch starts and ends, in pixels with the origin at the bottom
    /// left.
    /// </summary>
    public Vector2 Touchfirst = Vector2.zero;
    public Vector2 Touchsecond = Vector2.zero;

    /// <summary>
    /// Set by a Moved phase, so a tap without movement is never treated as a swipe.
    /// </summary>
    bool isTouchMove = false;

    /// <summary>
    /// Sprites left to skip in the current rocket run; autoMoveDown decrements it and
    /// onMoveDownOver stops the run at zero.
    /// </summary>
    int rocketNum = 3;

    // Use this for initialization
    void Start()
    {
        startGame();
    }

    /// <summary>
    /// Builds the eStruct for slot order (0 previous, 1 current, 2 next, 3 nextnext) and places its
    /// sprite at that slot's Y and scale. Order 0 creates no object and only records previousY and
    /// previousS. The sprite kind is drawn from 2 or 3 and the rotation from four choices. For the
    /// bNormal kind the needed direction follows the rotation; the other kind needs the opposite.
    /// For example, choice 1 rotates the sprite to 90 degrees and asks for up with bNormal, down
    /// otherwise.
    /// </summary>
    eStruct creatE(int order)
    {
        GameObject gb=null;
        int methodRandom = UnityEngine.Random.Range(2, 4);
        if (order != 0)
        {
            gb = Instantiate(eGO, gameObject.transform.localPosition, gameObject.transform.localRotation);
            if (methodRandom == (int)SpriteInt.bSpot)
            {
                gb.GetComponent<tk2dSprite>().SetSprite((int)SpriteInt.bSpot);
            }
            if (methodRandom == (int)SpriteInt.bNormal)
            {
                gb.GetComponent<tk2dSprite>().SetSprite((int)SpriteInt.bNormal);
            }
        }

        // Range's upper bound is exclusive, so this yields 1 to 4. Each value has a branch below,
        // so the left default is always overwritten.
        int randomDirection = UnityEngine.Random.Range(1, 5);
        eStruct e = new eStruct {
                direction = "left",
                ScaleXY = 1
            };
        

        //up
        if (randomDirection == 1)
        {
            if (order != 0)
            {
                gb.gameObject.transform.eulerAngles = new Vector3(0, 0, 90);
                e.go = gb;
            }

            if (methodRandom == (int)SpriteInt.bNormal)
            {
                e.direction = "up";

            }
            else
            {
                e.direction = "down";
            }
        }
        //down
        if (randomDirection == 2)
        {

            if (order != 0)
            {
                gb.gameObject.transform.eulerAngles = new Vector3(0, 0, 180);
                e.go = gb;
            }

            if (methodRandom == (int)SpriteInt.bNormal)
            {
                e.direction = "left";
            }
            else
            {
                e.direction = "right";

            }
        }

        //left
        if (randomDirection == 3)
        {
            if (order != 0)
            {
                gb.gameObject.transform.eulerAngles = new Vector3(0, 0, 270);
                e.go = gb;
            }
            if (methodRandom == (int)SpriteInt.bNormal)
            {
                e.direction = "down";
            }
            else
            {
                e.direction = "up";
            }
        }

        //right
        if (randomDirection == 4)
        {

            if (order != 0)
            {
                gb.gameObject.transform.eulerAngles = new Vector3(0, 0, 0);
                e.go = gb;
            }
            if (methodRandom == (int)SpriteInt.bNormal)
            {
                e.direction = "right";
            }
            else
            {
                e.direction = "left";
            }
        }

        {//place
            // Slot 0 is the only place previousY and previousS are set, and TweenGO(1) relies on
            // them.
            if (order == 0)
            {

                previousS = 0.2f; previousY = -2.76f;
                e.posY = previousY;
                e.ScaleXY = 0.2f;
            }
            if (order == 1)
            {
                e.go.transform.localScale = new Vector3(0.85f, 0.85f, 1f);
                currentS = 0.85f;
                currentY = -0.54f;
                // Only Y changes; x and z keep the values the object was instantiated with.
                e.go.transform.localPosition = new Vector3(e.go.transform.localPosition.x, currentY, e.go.transform.localPosition.z);
                e.posY = currentY;
                e.ScaleXY = 0.85f;
            }
            if (order == 2)
            {
                e.go.transform.localScale = new Vector3(0.4f, 0.4f, 1f);

                nextS = 0.4f;
                nextY = 1.764f;
                e.go.transform.localPosition = new Vector3(e.go.transform.localPosition.x, nextY, e.go.transform.localPosition.z);
                e.posY = nextY;
                e.ScaleXY = 0.4f;
            }

            if (order == 3)
            {
                e.go.transform.localScale = new Vector3(0.15f, 0.15f, 1f);
                nextnextS = 0.15f;
                nextnextY = 3.36f;
                e.go.transform.localPosition = new Vector3(e.go.transform.localPosition.x, nextnextY, e.go.transform.localPosition.z);
                e.posY = nextnextY;
                e.ScaleXY = 0.15f;
            }
        }

        return e;
    }

    // Update is called once per frame
    void Update()
    {
        // The timers run first, so the early returns below never skip them.
        gameTimer();
        stepTimer();

        // A touch's Began and Moved are read while input is locked too, so a swipe begun during a
        // slide keeps its own start point; only its end waits for input.
        if (isCanTouch || (Input.touchCount == 1 && Input.GetTouch(0).phase != TouchPhase.Ended))
        {
            if (isPC)
            {
                if (Input.GetMouseButton(0))
                {
                    UnityEngine.Debug.Log(Input.GetAxis("Mouse X"));
                }
            }
            else
            {
                #region mobile
                if (Input.touchCount == 1)
                {
                    if (Input.GetTouch(0).phase == TouchPhase.Began)
                    {
                        isTouchMove = false;
                        Touchfirst = Input.GetTouch(0).position;
                        UnityEngine.Debug.Log(Input.GetTouch(0).position);
                        UnityEngine.Debug.Log("Began");
                    }
                }
                if (Input.touchCount == 1)
                {
                    if (Input.GetTouch(0).phase == TouchPhase.Ended)
                    {
                        if (!isTouchMove)
                        {
                            return;
                        }
                        // Swipes that start within 150 px of the bottom or 200 px of the top of
                        // the screen are ignored.
                        if (Touchfirst.y < 150 || Touchfirst.y >= Screen.height - 200)
                        {
                            return;
                        }
                        Touchsecond = Input.GetTouch(0).position;
                        UnityEngine.Debug.Log(Input.GetTouch(0).position);
                        UnityEngine.Debug.Log("Ended");

                        if (Touchfirst.Equals(Touchsecond))
                        {
                            UnityEngine.Debug.Log("unmoved");
                        }
                        else
                        {
                            // The larger axis decides and ties go horizontal. From (300,500) to
                            // (420,450) the difference is (120,-50), which gives right.
                            Vector2 v2 = (Touchsecond - Touchfirst);
                            if (Mathf.Abs(v2.x) >= Mathf.Abs(v2.y))
                            {
                                if (v2.x >= 0)
                                {
                                    UnityEngine.Debug.Log("Right");
                                    this.InputDirection("right");
                                }
                                else
                                {
                                    UnityEngine.Debug.Log("Left");
                                    this.InputDirection("left");
                                }
                            }
                            else
                            {
                                if (v2.y >= 0)
                                {
                                    UnityEngine.Debug.Log("Up");
                                    InputDirection("up");
                                }
                                else
                                {
                                    UnityEngine.Debug.Log("Down");
                                    InputDirection("down");
                                }
                            }
                        }
                    }
                }
                if (Input.touchCount == 1)
                {
                    if (Input.GetTouch(0).phase == TouchPhase.Moved)
                    {
                        isTouchMove = true;
                        UnityEngine.Debug.Log("Moved");

                    }
                }
                #endregion
            }

        }

    }

    /// <summary>
    /// Judges one swipe against the current slot's direction. The step clock, input and rocket
    /// button are shut off first, so nothing else acts during the animation. onMoveDownOver or the
    /// end panel then decides what follows.
    /// </summary>
    void InputDirection(string dr)
    {
        //stop step
        stepTime = 0;
        isStepRun = false;
        isCanTouch = false;
        button_rocket.GetComponent<tk2dButton>().enabled = false;



        if (dr.Equals(currentE.direction))
        {
            //right
            CommonTools.playEffect();
            // previousE has no object until the first shift. After that, this removes the sprite
            // in the bottom slot before TweenGO(1) moves the current sprite into it.
            if (previousE.go != null)
            {
                Destroy(previousE.go);
            }

            int whichFrame = currentE.go.GetComponent<tk2dSprite>().spriteId;
            if (whichFrame == (int)SpriteInt.bNormal)
            {
                currentE.go.GetComponent<tk2dSprite>().SetSprite((int)SpriteInt.bNormalSuccess);
            }
            else
            {
                currentE.go.GetComponent<tk2dSprite>().SetSprite((int)SpriteInt.bSpotSuccess);
            }


            // Three tweens, each firing onMoveDownOver twice, give the six callbacks
            // onMoveDownOver waits for.
            TweenGO(1);
            TweenGO(2);
            TweenGO(3);
        }
        else
        {
            //error 
            CommonTools.playEffectError();

            // isCanTouch is already false, so stepTimer cannot end the game a second time.
            isTimerRun = false;
            isStepRun = false;
            UnityEngine.Debug.Log(gameTime);

            // The record is replaced only when the elapsed time is strictly greater than the
            // stored one.
            float record = UserData.getInstance().getArcadeRecord();
            Debug.Log(record);
            if (record < gameTime)
            {
                isNewScore = true;
                UserData.getInstance().setArcadeRecord(gameTime);
            }

            int whichFrame = currentE.go.GetComponent<tk2dSprite>().spriteId;
            if (whichFrame == (int)SpriteInt.bNormal)
            {
                currentE.go.GetComponent<tk2dSprite>().SetSprite((int)SpriteInt.rNormalFail);
            }
            else
            {
                currentE.go.GetComponent<tk2dSprite>().SetSprite((int)SpriteInt.rSpotFail);
            }

            // Starts the pulse chain: onScaleOver grows and then shrinks the sprite, and Wait then
            // shows the result panel.
            ScaleGO(1);
        }
    }

    /// <summary>
    /// Grows the current sprite to 1.2 times its slot scale over 0.3 s (for example 0.85 to 1.02)
    /// and names onScaleOver with zoomIn as the follow-up.
    /// </summary>
    void ScaleGO(int i)
    {
        if (i == 1)
        {
            Vector3 scale = new Vector3(currentS * 1.2f, currentS * 1.2f, 1f);
            Hashtable ht = new Hashtable();
            ht.Add("scale", scale);
            ht.Add("easeType", iTween.EaseType.linear);
            ht.Add("time", 0.3f);
            ht.Add("oncomplete", "onScaleOver");
            ht.Add("oncompleteparams", "zoomIn");
            ht.Add("oncompletetarget", gameObject);
            iTween.ScaleTo(currentE.go, ht);
        }
    }

    /// <summary>
    /// Moves slot i's object down into the slot below and gives it that slot's scale: 1 moves
    /// current to previous, 2 moves next to current and 3 moves nextnext to next. MoveTo and
    /// ScaleTo share one hashtable, so each calls onMoveDownOver on this object when it finishes,
    /// which is two calls per TweenGO.
    /// </summary>
    void TweenGO(int i, float t = 0.1f)
    {
        Vector3 position;
        Vector3 scale;
        Hashtable ht = new Hashtable();
        ht.Add("easeType", iTween.EaseType.linear);
        ht.Add("time", t);
        ht.Add("oncomplete", "onMoveDownOver");
        ht.Add("oncompleteparams", "end");
        ht.Add("oncompletetarget", gameObject);
        if (i == 1)
        {
            position = new Vector3(0f, previousY, 0f);
            scale = new Vector3(previousS, previousS, 1f);
            ht.Add("position", position);
            ht.Add("scale", scale);
            iTween.MoveTo(currentE.go, ht);
            iTween.ScaleTo(currentE.go, ht);
        }
        if (i == 2)
        {
            position = new Vector3(0f, currentY, 0f);
            scale = new Vector3(currentS, currentS, 1f);
            ht.Add("position", position);
            ht.Add("scale", scale);
            iTween.MoveTo(nextE.go, ht);
            iTween.ScaleTo(nextE.go, ht);
        }
        if (i == 3)
        {
            position = new Vector3(0f, nextY, 0f);
            scale = new Vector3(nextS, nextS, 1f);
            ht.Add("position", position);
            ht.Add("scale", scale);
            iTween.MoveTo(nextnextE.go, ht);
            iTween.ScaleTo(nextnextE.go, ht);
        }
    }

    /// <summary>
    /// Second half of the pulse. After zoomIn it returns the sprite to its slot scale; after
    /// zoomOut it waits half a second and shows the result panel.
    /// </summary>
    void onScaleOver(string str)
    {
        if (str.Equals("zoomIn"))
        {

            Vector3 scale = new Vector3(currentS, currentS, 1f);
            Hashtable ht = new Hashtable();
            ht.Add("scale", scale);
            ht.Add("easeType", iTween.EaseType.linear);
            ht.Add("time", 0.3f);
            ht.Add("oncomplete", "onScaleOver");
            ht.Add("oncompleteparams", "zoomOut");
            ht.Add("oncompletetarget", gameObject);

            iTween.ScaleTo(currentE.go, ht);
        }
        else
        {
            UnityEngine.Debug.Log("here");
            StartCoroutine(Wait(0.5f));




        }
    }
    /// <summary>
    /// Counts tween completions. At 6 (a swipe step) the slots shift down the queue, a new top
    /// sprite is created and play resumes. At 14 (a rocket step counted from 10) the destroyed
    /// current slot is dropped, and either another rocket step runs or play resumes. A rocket run
    /// never hits 6, since its count starts at 10.
    /// </summary>
    void onMoveDownOver(string str)
    {
        moveDownNum++;
        if (moveDownNum == 6)
        {
            // previousE takes the matched sprite, which the next match destroys.
            previousE.go = currentE.go;
            previousE.direction = currentE.direction;
            currentE.go = nextE.go;
            currentE.direction = nextE.direction;
            nextE.go = nextnextE.go;
            nextE.direction = nextnextE.direction;
            nextnextE = creatE(3);
            moveDownNum = 0;
            isCanTouch = true;

            //start step
            stepTime = 0;
            isStepRun = true;
            button_rocket.GetComponent<tk2dButton>().enabled = true;

        }

        if (moveDownNum == 10 + 4)
        {
            // previousE is left as it is, so the sprite already in the bottom slot stays until the
            // next match.
            currentE.go = nextE.go;
            currentE.direction = nextE.direction;
            nextE.go = nextnextE.go;
            nextE.direction = nextnextE.direction;
            nextnextE = creatE(3);

            // With rocketNum 3 at the start, autoMoveDown brings it to 2, 1 and then 0 over three
            // steps, so three sprites are skipped before input returns.
            if (rocketNum != 0)
            {
                moveDownNum = 10;
                autoMoveDown();
            }
            else
            {
                moveDownNum = 0;
                isCanTouch = true;

                //start step
                stepTime = 0;
                isStepRun = true;

                button_rocket.GetComponent<tk2dButton>().enabled = true;
            }
        }
    }

    //游戏参数
    void startGame()
    {
        // Sets up one game: reads the rocket count and per-step time limit from UserData, fills
        // the four slots, and starts both clocks with input open.
        rocketNum = UserData.getInstance().rocketNum;
        text_num.GetComponent<tk2dTextMesh>().text = "0";
        stepLimit = UserData.getInstance().arcadeStepNum;
        currentE = creatE(1);
        nextE = creatE(2);
        nextnextE = creatE(3);
        // Slot 0 has no object; it only sets previousY and previousS for later tweens.
        previousE = creatE(0);
        isCanTouch = true;
        isTimerRun = true;
        isStepRun = true;

    }

    /// <summary>
    /// Shows the end panel at z -1, in front of the board. The high-score variant with a cheer
    /// appears when isNewScore is set and the low one otherwise; the CN prefab is used when the
    /// language is CN and the EN prefab for any other value.
    /// </summary>
    void popSuccess()
    {
        Vector3 position = new Vector3(0f, 0f, -1f);
        if (this.isNewScore)
        {
            //好声音
            CommonTools.playEffectCheer();
            if (UserData.getInstance().language.Equals("CN"))
            {
                Instantiate(panelFinishHigh, position, gameObject.transform.localRotation);
            }
            else
            {
                Instantiate(panelFinishHighEN, position, gameObject.transform.localRotation);
            }

        }
        else
        {
            if (UserData.getInstance().language.Equals("CN"))
            {
                Instantiate(panelFinishLow, position, gameObject.transform.localRotation);
            }
            else
            {
                Instantiate(panelFinishLowEN, position, gameObject.transform.localRotation);
            }

        }
    }

    /// <summary>
    /// Adds frame time so the score counts real seconds while isTimerRun is set, and shows it
    /// through CommonTools.interceptFloat.
    /// </summary>
    void gameTimer()
    {
        if (isTimerRun)
        {
            gameTime += Time.deltaTime;
            text_num.GetComponent<tk2dTextMesh>().text = CommonTools.interceptFloat(gameTime.ToString());
        }
    }

    /// <summary>
    /// Ends the game when one step takes stepLimit seconds or more; with stepLimit 2, a sprite not
    /// swiped within about 2 s fails. It counts only while isStepRun is set, and slides turn that
    /// off, so slide time is not counted.
    /// </summary>
    void stepTimer()
    {
        if (isStepRun)
        {
            stepTime += Time.deltaTime;
            if (stepTime >= stepLimit)
            {
                //current is error;
                isStepRun = false;

                // Input can be locked when the limit is reached; in that case the countdown just
                // stops.
                if (isCanTouch)
                {
                    CommonTools.playEffectError();
                    button_rocket.GetComponent<tk2dButton>().enabled = false;
                    isCanTouch = false;
                    isTimerRun = false;
                    UnityEngine.Debug.Log(gameTime);

                    float record = UserData.getInstance().getArcadeRecord();
                    Debug.Log(record);
                    if (record < gameTime)
                    {
                        isNewScore = true;
                        UserData.getInstance().setArcadeRecord(gameTime);
                    }

                    int whichFrame = currentE.go.GetComponent<tk2dSprite>().spriteId;
                    if (whichFrame == (int)SpriteInt.bNormal)
                    {
                        currentE.go.GetComponent<tk2dSprite>().SetSprite((int)SpriteInt.rNormalFail);
                    }
                    else
                    {
                        currentE.go.GetComponent<tk2dSprite>().SetSprite((int)SpriteInt.rSpotFail);
                    }

                    ScaleGO(1);
                }
            }
        }
    }

    /// <summary>
    /// Buys a rocket run for rocketMoney coins. It locks input, stops the step clock, sets the
    /// counter to 10 so that onMoveDownOver finishes at 14, and starts the first skip. With too few
    /// coins it calls the activity's showDodingPay with androidToUnity, and nothing else changes.
    /// </summary>
    void onRocket()
    {
        if (UserData.getInstance().getCoin() >= UserData.getInstance().rocketMoney)
        {
            button_rocket.GetComponent<tk2dButton>().enabled = false;
            UserData.getInstance().minCoin(UserData.getInstance().rocketMoney);
            isCanTouch = false;

            //stop step
            isStepRun = false;
            stepTime = 0;
            moveDownNum = 10;

            rocketNum = UserData.getInstance().rocketNum;
            autoMoveDown();
        }
        else
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("showDodingPay", "androidToUnity");
        }
        UnityEngine.Debug.Log("onRocket");
    }



    /// <summary>
    /// One rocket step: uses up one rocket, places the boom prefab at the current slot (z -2, in
    /// front), destroys the current sprite, and slides next and nextnext down over 0.3 s. Those two
    /// slides yield the four callbacks from 10 to 14.
    /// </summary>
    void autoMoveDown()
    {

        rocketNum--;
        Vector3 position = new Vector3(0f, currentY, -2.0f);
        Instantiate(boom, position, gameObject.transform.localRotation);
        Destroy(currentE.go);

        TweenGO(2, 0.3f);
        TweenGO(3, 0.3f);

    }

    void OnEnable()
    {
    }


    void OnDisable()
    {

    }


    /// <summary>
    /// Delays the result panel by value seconds after the pulse ends.
    /// </summary>
    IEnumerator Wait(float value)
    {
        yield return new WaitForSeconds(value);
        popSuccess();
       
    }
}
