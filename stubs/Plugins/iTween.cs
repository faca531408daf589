// Stand-in for the iTween tween library: only ScaleTo, which tweens the object's localScale x and y
// along a straight line, whatever the ease type.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { easeOutElastic }

	Vector3 from, to;
	float time, elapsed;

	public static Hashtable Hash (params object[] args) {
		Hashtable hash = new Hashtable ();
		for (int i = 0; i + 1 < args.Length; i += 2) hash [args [i]] = args [i + 1];
		return hash;
	}

	// Replaces a tween that is still running on the same object.
	public static void ScaleTo (GameObject target, Hashtable args) {
		iTween tween = target.GetComponent<iTween> () ?? target.AddComponent<iTween> ();
		tween.from = target.transform.localScale;
		tween.to = new Vector3 (Convert.ToSingle (args ["x"]), Convert.ToSingle (args ["y"]), tween.from.z);
		tween.time = Convert.ToSingle (args ["time"]);
		tween.elapsed = 0;
	}

	void Update () {
		if (elapsed >= time) return;
		elapsed += Time.deltaTime;
		transform.localScale = from + (to - from) * Mathf.Clamp (elapsed / time, 0, 1);
	}
}
