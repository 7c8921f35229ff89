/*
 * Shares turn and speed flags statically; its Awake-registered instance passes level failures to
 * GameManager.
 */
using UnityEngine;

public class TrackSwitcher : MonoBehaviour {

	public static TrackSwitcher instance;
	public static bool isTurnLeft;
	public static bool isTurnRight;
	public static bool isSpeedWithInRange;

	void Awake() {
		instance = this;
	}

	public void LevelFailed()
	{
		GameManager.instance.levelFailed ();
	}
}
