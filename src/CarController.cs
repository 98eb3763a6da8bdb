using UnityEngine;

// The car's controller, as far as the gameplay asks: whether the run has started and whether it is paused.
public class CarController : MonoBehaviour {
	public bool gameStarted;
	public bool paused;
	
	void isGameStarted(bool started) {
		gameStarted = started;
	}
	void Pause(bool pause) {
		paused = pause;
	}
	void stopAllSounds() {
		if (audio != null) audio.Stop();
	}
}
