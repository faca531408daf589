using UnityEngine;

/// <summary>
/// Turns a length in the 800x480 design resolution into screen pixels.
/// </summary>
public class Utils
{
	public static float getX (float x)
	{
		return x * Screen.width / 800f;
	}

	public static float getY (float y)
	{
		return y * Screen.height / 480f;
	}
}
