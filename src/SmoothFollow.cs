using UnityEngine;

// Keeps the camera behind and above its target, easing toward it.
public class SmoothFollow : MonoBehaviour {
	Transform target;
	float distance = 10f;
	float height = 5f;
	float damping = 3f;
	
	public void SetTarget(Transform target) {
		this.target = target;
	}
	void LateUpdate() {
		Vector3 wanted = target.position + new Vector3(0, height, -distance);
		transform.position = Vector3.Lerp(transform.position, wanted, damping * Time.deltaTime);
	}
}
