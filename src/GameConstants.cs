using UnityEngine;

public static class GameConstants {

	/// <summary>
	/// The kills of the day, which GameController sets back to 0 on the first start of each day.
	/// </summary>
	public static int getDailyChiefs () {
		return PlayerPrefs.GetInt ("DailyChiefs");
	}
}
