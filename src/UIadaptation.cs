/*
 * Computes fit factors that scale content laid out for a 640 by 960 portrait reference to the
 * current screen while keeping its aspect ratio.
 */
using UnityEngine;

public class UIadaptation {

	public static Vector2 getXY () {
		float targetWidth = 640;
		float targetHeight = 960;
		float mheight = targetHeight * Screen.width;
		float mwidth = targetWidth * Screen.height;
		float mx;
		float my;
		// This cross-multiplied test is true when the screen is 2:3 or wider. On 768 x 1024,
		// 960·768 = 737280 ≥ 640·1024 = 655360, so my = 0.889.
		if (mheight >= mwidth) {
			//tk2dCamera y100%
			mx = 1f;
			my = mwidth / mheight;
		}else {
			//xcamera 100%
			my = 1f; 
			mx = mheight / mwidth;
		}
		return new Vector2(mx,my);
	}
	
	/// <summary>
	/// Returns only the factor that is at most 1 from the same test, for example about 0.845 for
	/// 640 x 1136.
	/// </summary>
	public static float getOnly () {
		float targetWidth = 640;
		float targetHeight = 960;
		float mheight = targetHeight * Screen.width;
		float mwidth = targetWidth * Screen.height;
		float mx;
		float my;
		if (mheight >= mwidth) {
			//tk2dCamera y100%
			mx = 1f;
			my = mwidth / mheight;
			return my;
		}else {
			//xcamera 100%
			my = 1f; 
			mx = mheight / mwidth;
			return mx;
		}
	}
}
