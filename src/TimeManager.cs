using UnityEngine;

/// <summary>
/// Counts the level's time down in real time while the timer is not paused, as timeScale does not
/// stop it; at zero the time is up.
/// </summary>
public class TimeManager : MonoBehaviour {

	public static bool isTimerPaused;
	public float levelTime;

	void Update () {
		if (isTimerPaused) {
			return;
		}
		levelTime -= Time.unscaledDeltaTime;
		if (levelTime <= 0) {
			GameManager.instance.timesUpNow ();
		}
	}

	public void setPlayerCash()
	{
		PlayerPrefs.SetInt ("PLAYER_CASH", Kaizen.PLAYER_CASH);
	}
}
