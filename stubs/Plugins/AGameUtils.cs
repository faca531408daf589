// Stand-in for the analytics plug-in (an outside service, not rebuilt): it sends nothing.
using UnityEngine;

public static class AGameUtils {
	public static void initAnalytics () {
		Debug.Log ("AGameUtils: would start analytics");
	}
}
