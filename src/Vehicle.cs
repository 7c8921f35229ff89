using UnityEngine;

[System.Serializable]
public class Vehicle {

	public string Name;
	public GameObject CarObject;
	public int price;
	// Stats are on a 0 to 100 scale.
	public int speed;
	public int power;
	public int handeling;
	public bool isLocked;
}
