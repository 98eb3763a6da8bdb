using UnityEngine;

// Counts down a duration, frame by frame, unless paused.
public class Timer : MonoBehaviour {
	protected float duration;
	protected float elapsed;
	bool paused;
	
	// Sets the duration and starts the count; a timer cloned from an inactive template runs from here.
	public void SetTimeDuration(int seconds) {
		duration = seconds;
		elapsed = 0;
		gameObject.SetActive(true);
	}
	public void pause() {
		paused = true;
	}
	public void resume() {
		paused = false;
	}
	public bool IsTimeUp() {
		return elapsed >= duration;
	}
	protected virtual void Update() {
		if (!paused) elapsed += Time.deltaTime;
	}
}
