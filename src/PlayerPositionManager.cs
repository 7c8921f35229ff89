using UnityEngine;

public class PlayerPositionManager : MonoBehaviour {

	/// <summary>
	/// Static so the level played survives loading the level scene again.
	/// </summary>
	public static int currentLevel;
}
