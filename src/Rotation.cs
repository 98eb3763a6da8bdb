using UnityEngine;

// Turns its object a little each frame unless paused.
public class Rotation : MonoBehaviour {
	float speed = 30f;
	bool paused;
	
	void Pause(bool pause) {
		paused = pause;
	}
	void Update() {
		if (!paused) transform.localEulerAngles = transform.localEulerAngles + new Vector3(0, speed * Time.deltaTime, 0);
	}
}
