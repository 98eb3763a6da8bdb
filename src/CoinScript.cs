using UnityEngine;

// The coin box: a tap before its timer is up claims a coin; when the time is up it hides unclaimed.
public class CoinScript : MonoBehaviour {
	public delegate void OnClickEvent(int coins);
	public event OnClickEvent Coin_Tick;
	Timer timer;
	
	public void SetTimer(Timer timer) {
		this.timer = timer;
	}
	public Timer GetTimer() {
		return timer;
	}
	void OnMouseDown() {
		if (!timer.IsTimeUp()) {
			Coin_Tick(1);
			gameObject.SetActive(false);
		}
	}
	void Update() {
		if (timer.IsTimeUp()) gameObject.SetActive(false);
	}
}
