using UnityEngine;

// The life bar, top right beside the lives label: a sprite sheet of frames side by side, stepped
// through while an animation's timer runs.
public class SpritesheetAnimation : MonoBehaviour {
	const int frames = 4;
	bool isActive;
	Timer timer;
	Texture2D sheet = Dialog.LoadTexture("GUISkins/Game Play/lifebar");
	
	public void SetActive(bool active) {
		isActive = active;
	}
	public bool IsActive() {
		return isActive;
	}
	public void Animate(int seconds, GameObject timerTemplate) {
		GameObject go = (GameObject) GameObject.Instantiate(timerTemplate, Vector3.zero, Quaternion.identity);
		timer = (Timer) go.GetComponent("Timer");
		timer.SetTimeDuration(seconds);
	}
	void OnGUI() {
		if (!isActive) return;
		int frame = timer != null && !timer.IsTimeUp() ? (int)(Time.time * 8) % frames : 0;
		GUI.DrawTextureWithTexCoords(new Rect(Utils.getX(510), Utils.getY(50), Utils.getX(sheet.width / frames), Utils.getY(sheet.height)), sheet, new Rect((float) frame / frames, 0, 1f / frames, 1));
	}
}
