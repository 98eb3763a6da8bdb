// Stand-in for iTween, a Unity tweening library that no registry serves: MoveTo (x only),
// ShakePosition and ShakeRotation, each a component that works on its object frame by frame.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	static Random random = new Random();
	Hashtable args;
	string type;
	float elapsed;
	Vector3 from, fromAngles;

	public static Hashtable Hash(params object[] pairs) {
		Hashtable hash = new Hashtable();
		for (int i = 0; i < pairs.Length; i += 2) hash[pairs[i]] = pairs[i + 1];
		return hash;
	}
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, "move"); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, args, "position"); }
	public static void ShakeRotation(GameObject target, Hashtable args) { Launch(target, args, "rotation"); }
	static void Launch(GameObject target, Hashtable args, string type) {
		iTween tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.type = type;
		tween.from = target.transform.position;
		tween.fromAngles = target.transform.localEulerAngles;
	}
	float Get(string key, float otherwise) { return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise; }
	float Jitter(string key) { return Get(key, 0) * (float)(random.NextDouble() * 2 - 1); }

	void Update() {
		elapsed += Time.deltaTime;
		float done = Math.Min(1, (elapsed - Get("delay", 0)) / Get("time", 1));
		if (done < 0) return;
		Vector3 jitter = done < 1 ? new Vector3(Jitter("x"), Jitter("y"), 0) : Vector3.zero;
		// MoveTo here moves x linearly and keeps y and z, while iTween also takes y and z and
		// eases the movement by default.
		if (type == "move") transform.position = new Vector3(from.x + (Get("x", from.x) - from.x) * done, from.y, from.z);
		if (type == "position") transform.position = from + jitter;
		if (type == "rotation") transform.localEulerAngles = fromAngles + jitter;
		if (done < 1) return;
		Destroy(this);
		if (args.ContainsKey("oncomplete")) ((GameObject)args["oncompletetarget"]).SendMessage((string)args["oncomplete"]);
	}
}
