using UnityEngine;

public class ZenviNia : MonoBehaviour {

	/// <summary>
	/// One objective text per level, 0 to 9.
	/// </summary>
	public string[] levelObjectives;
}
