/// <summary>
/// Values shared across scenes.
/// </summary>
public class GameConstants
{
	public static int gamePlayCount;
	// The PlayerPrefs key of the remove-ads purchase, the same one the ad plug-in reads.
	public static string remove_Ads_Preference_Tag = MoPubAds._RemoveAdPrefs;
}
