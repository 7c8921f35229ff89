using UnityEngine;

/// <summary>
/// Turns its object around the vertical axis every frame while enabled.
/// </summary>
public class RotationCam : MonoBehaviour {

	public float rotationSpeed = 20;

	void Update () {
		transform.Rotate (0, rotationSpeed * Time.deltaTime, 0);
	}
}
