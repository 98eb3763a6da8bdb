using UnityEngine;

// The game is laid out for an 800 x 480 screen; these scale a length from that layout to the screen.
public class Utils {
	public static float getX(float x) {
		return x * Screen.width / 800f;
	}
	public static float getY(float y) {
		return y * Screen.height / 480f;
	}
}
