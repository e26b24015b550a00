/*
 * Lays out the help panel for the next game mode, then loops two animations until the player
 * touches the screen. A hand sprite sweeps across the example rows while the red highlight swaps
 * between hint sprites, and the start button pulses in scale. Start stacks four items evenly
 * between the positive sprite and the start button, scales every piece by UIadaptation.getOnly,
 * then starts both tween chains. Each chain keeps going through iTween completion callbacks aimed
 * at this object, so the step number travels as the callback parameter rather than in a field. An
 * accepted touch hands control to the object named HelpControl.
 */
using UnityEngine;
using System.Collections;

public class PanelHelpScript : MonoBehaviour {

	public GameObject hand;
	public GameObject startButton;
	public GameObject positive;
	public GameObject negative;
	public GameObject eNormal;
	public GameObject eSpot;
	public GameObject word;
	
	private int moveTimeUp = 3;
	private int moveTimeDown = 3;
	/// <summary>
	/// Cleared by the first accepted touch, so OnStart is sent only once.
	/// </summary>
	private bool isCanTouch = true;
	
	void Start () {
		// upY is the bottom edge of the positive sprite: its local centre minus half its renderer
		// height.
		float upY = positive.transform.localPosition.y - (positive.renderer.bounds.size.y / 2);
		// jianJu is the free height between that edge and the top edge of the start button.
		float jianJu = upY - (startButton.transform.localPosition.y + (startButton.renderer.bounds.size.y / 2));
		
		// The four items share the gap with five equal spaces: one above the first, one between
		// each pair and one below the last. For a gap of 5 and four items each 1 high, each space
		// is (5 - 4) / 5 = 0.2.
		float qujianJu = (jianJu - eNormal.renderer.bounds.size.y - eSpot.renderer.bounds.size.y - negative.renderer.bounds.size.y - word.renderer.bounds.size.y) / 5;
		// Each item is centred one space below the bottom edge of the item above it, starting from
		// upY, so eNormal, negative, eSpot and word stack top to bottom in that order.
		eNormal.gameObject.transform.localPosition = new Vector3(0,upY - qujianJu - (eNormal.renderer.bounds.size.y / 2),0);
		negative.gameObject.transform.localPosition = new Vector3(0,eNormal.gameObject.transform.localPosition.y - (eNormal.renderer.bounds.size.y / 2) - qujianJu - (negative.renderer.bounds.size.y / 2),0);
		eSpot.gameObject.transform.localPosition = new Vector3(0,negative.gameObject.transform.localPosition.y - (negative.renderer.bounds.size.y / 2) - qujianJu - (eSpot.renderer.bounds.size.y / 2),0);
		word.gameObject.transform.localPosition = new Vector3(0,eSpot.gameObject.transform.localPosition.y - (eSpot.renderer.bounds.size.y / 2) - qujianJu - (word.renderer.bounds.size.y / 2),0);
		
		// Scaling comes after positioning, so the spacing above was computed from the sizes before
		// this factor.
		eNormal.gameObject.transform.localScale = new Vector3(eNormal.gameObject.transform.localScale.x * UIadaptation.getOnly(),eNormal.gameObject.transform.localScale.y * UIadaptation.getOnly(),1);
		negative.gameObject.transform.localScale = new Vector3(negative.gameObject.transform.localScale.x * UIadaptation.getOnly(),negative.gameObject.transform.localScale.y * UIadaptation.getOnly(),1);
		eSpot.gameObject.transform.localScale = new Vector3(eSpot.gameObject.transform.localScale.x * UIadaptation.getOnly(),eSpot.gameObject.transform.localScale.y * UIadaptation.getOnly(),1);
		word.gameObject.transform.localScale = new Vector3(word.gameObject.transform.localScale.x * UIadaptation.getOnly(),word.gameObject.transform.localScale.y * UIadaptation.getOnly(),1);
		startButton.gameObject.transform.localScale = new Vector3(startButton.gameObject.transform.localScale.x * UIadaptation.getOnly(),startButton.gameObject.transform.localScale.y * UIadaptation.getOnly(),1);
		positive.gameObject.transform.localScale = new Vector3(positive.gameObject.transform.localScale.x * UIadaptation.getOnly(),positive.gameObject.transform.localScale.y * UIadaptation.getOnly(),1);

		// The hand starts at the left end, 0.4 below the first row, the same spot onMoveOver
		// returns it to at the start of each cycle.
		hand.gameObject.transform.localPosition = new Vector3(-1.3f, eNormal.gameObject.transform.localPosition.y - 0.4f, 0);
		
		TweenGO(1);
		startScale (1);
		positive.gameObject.GetComponent<tk2dSprite>().SetSprite("help_positive_red");		
		// The caption sprite follows the mode chosen for the next game; any other mode keeps the
		// prefab's sprite.
		if (Exchange.nextMode == (int)GameMode.classic) {
			word.gameObject.GetComponent<tk2dSprite>().SetSprite("help_classic");
		}
		if (Exchange.nextMode == (int)GameMode.arcade) {
			word.gameObject.GetComponent<tk2dSprite>().SetSprite("help_arcade");
		}
		if (Exchange.nextMode == (int)GameMode.time) {
			word.gameObject.GetComponent<tk2dSprite>().SetSprite("help_time");
		}
		
	}
	
	void Update () {
		if (isCanTouch) {
			if (Input.touchCount == 1)
		        {
		            if (Input.GetTouch(0).phase == TouchPhase.Began)
		            { 
						Vector2 a = Input.GetTouch(0).position;
						// Touch positions are screen pixels counted from the bottom, so touches in
						// the lowest 150 pixels are ignored.
						if (a.y < 150) {
							return;
						}
						isCanTouch = false;
						Debug.Log("ssssssssss");
						GameObject.Find("HelpControl").SendMessage("OnStart");
					}
				}
		}
	}
	
	void startScale(int i) {
		// Pulses the start button toward 1.4 for i == 1 and back to 1 otherwise, over 0.8 s with a
		// ping-pong loop.
		Hashtable ht = new Hashtable();
					ht.Add("easeType", iTween.EaseType.linear);
					ht.Add("time", 0.8f);
					ht.Add("oncomplete", "onScaleOver");
					// The completion parameter is fixed at 10, so onScaleOver takes its else
					// branch and calls startScale(1).
					ht.Add("oncompleteparams", 10);
					ht.Add("oncompletetarget", this.gameObject);
					ht.Add("loopType",iTween.LoopType.pingPong);
					Vector3 pVec;
					if (i == 1) {
						pVec = new Vector3(1.4f, 1.4f, 1);
					}else{
						pVec = new Vector3(1, 1, 1);
					}
					ht.Add("scale", pVec);
					iTween.ScaleTo(startButton,ht);
	}
	
	void onScaleOver (int i) {
		if (i == 10) {
			Debug.Log("sss2");
		}
		// Any value other than 1, including the 10 sent by startScale, restarts the pulse toward
		// 1.4.
		if (i == 1) {
			startScale(2);
		}else {
			startScale (1);
		}
	}
	
	/// <summary>
	/// Moves the hand over one second, keeping its current height: to x = 1.3 for steps 1 to 3
	/// (left to right) and to x = -1.3 for later steps. The step number comes back as the
	/// onMoveOver parameter.
	/// </summary>
	void TweenGO(int i) {
		Hashtable ht = new Hashtable();
                ht.Add("easeType", iTween.EaseType.linear);
                ht.Add("time", 1f);
                ht.Add("oncomplete", "onMoveOver");
                ht.Add("oncompleteparams", i);
                ht.Add("oncompletetarget", this.gameObject);
                Vector3 pVec;
                if (i <= 3) {
                    pVec = new Vector3(1.3f, hand.gameObject.transform.localPosition.y, 0);
                }else{
                    pVec = new Vector3(-1.3f, hand.gameObject.transform.localPosition.y, 0);
                }
                ht.Add("position", pVec);
                iTween.MoveTo(hand, ht);
	}
	
	/// <summary>
	/// Drives the demo as a six-step cycle: steps 1 to 3 sweep right along the first row, steps 4
	/// to 6 sweep left along the eSpot row, then the highlights reset and step 1 starts again.
	/// </summary>
	void onMoveOver (int i) {
		if (i < 3) {
			// Snaps the hand back to the left end so the next sweep of the same row starts there.
			hand.gameObject.transform.localPosition = new Vector3(-1.3f, hand.gameObject.transform.localPosition.y, 0);
			TweenGO(++i);
		}else if (i == 3) {
			// After the third rightward sweep the red highlight moves from positive to negative
			// and the hand jumps to the right end of the eSpot row.
			positive.gameObject.GetComponent<tk2dSprite>().SetSprite("help_positive_black");
			negative.gameObject.GetComponent<tk2dSprite>().SetSprite("help_negative_red");
			hand.gameObject.transform.localPosition = new Vector3(1.3f, eSpot.gameObject.transform.localPosition.y - 0.4f, 0);
			TweenGO(++i);
		}else if (i>3 && i <= 5) {
			// Snaps back to the right end for the next leftward sweep.
			hand.gameObject.transform.localPosition = new Vector3(1.3f, hand.gameObject.transform.localPosition.y, 0);
			TweenGO(++i);
		}else if (i == 6) {
			// After the third leftward sweep the highlights return to their starting state and the
			// cycle restarts on the first row.
			negative.gameObject.GetComponent<tk2dSprite>().SetSprite("help_negative_black");
			positive.gameObject.GetComponent<tk2dSprite>().SetSprite("help_positive_red");
			hand.gameObject.transform.localPosition = new Vector3(-1.3f, eNormal.gameObject.transform.localPosition.y - 0.4f, 0);
			TweenGO(1);
		}
		
	}
	
	void test ( ) {
		Hashtable ht = new Hashtable();
                ht.Add("easeType", iTween.EaseType.linear);
                ht.Add("time", 5f);
                Vector3 pVec1 = new Vector3(0,4,0);
				Vector3 pVec2 = new Vector3(4,4,1);
                ht.Add("position", pVec1);
				ht.Add("scale", pVec2);
                iTween.ValueTo(word, ht);
	}
	
	
	
}
