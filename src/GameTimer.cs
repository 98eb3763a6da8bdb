using UnityEngine;

// The run's clock. When its duration runs out before the game is over, the run has failed.
public class GameTimer : Timer {
	bool started;
	bool timeUpSent;
	
	public void StartTime() {
		started = true;
		elapsed = 0;
	}
	public void Pause() {
		pause();
	}
	public void Resume() {
		resume();
	}
	public int GetElapsedTime() {
		return (int) elapsed;
	}
	protected override void Update() {
		if (!started) return;
		base.Update();
		if (IsTimeUp() && !timeUpSent && !GamePlayScript.isGameOver) {
			timeUpSent = true;
			GameObject.FindWithTag("GamePlay").SendMessage("SetGameOverWithCrash", 2);
		}
	}
}
