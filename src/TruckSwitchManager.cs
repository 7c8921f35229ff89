/*
 * Activates the vehicle chosen on the selection screen, destroys the other four and turns on the
 * camera object. The choice comes from the static SELECTED_TRUCK, which
 * vehicleLockManager.playGame sets before it loads the level.
 */
using UnityEngine;

public class TruckSwitchManager : MonoBehaviour {
	public GameObject CarCam;

	public GameObject p1,p2,p3,p4,p5;

	/// <summary>
	/// Static so it carries across the scene load; 0 to 4 map to p1 to p5.
	/// </summary>
	public static int SELECTED_TRUCK=0;
	
	
	void Awake () {

	}

	void Start () {
		switchManager (SELECTED_TRUCK);
		CarCam.SetActive (true);
	}

	/// <summary>
	/// A number outside 0 to 4 matches no case and leaves every vehicle as it was.
	/// </summary>
	public void switchManager(int truckNumber)
	{
		switch (truckNumber) 
		{
			case 0:
			nowInP1();
			break;
		
			case 1:
			nowInP2();
			break;
			
			case 2:
			nowInP3();
			break;
			
			case 3:
			nowInP4();
			break;
			
			case 4:
			nowInP5();
			break;						                          			                                                                    
		}
	}
	
	void nowInP1()
	{
		p1.SetActive(true);
		Destroy (p2);
		Destroy (p3);
		Destroy (p4);
		Destroy (p5);

	}

	void nowInP2()
	{
		p2.SetActive(true);
		Destroy (p1);
		Destroy (p3);
		Destroy (p4);
		Destroy (p5);
	}

	void nowInP3()
	{
		p3.SetActive(true);
		Destroy (p1);
		Destroy (p2);
		Destroy (p4);
		Destroy (p5);

	}

	void nowInP4()
	{
		p4.SetActive(true);
		Destroy (p1);
		Destroy (p2);
		Destroy (p3);
		Destroy (p5);
	}

	void nowInP5()
	{
		p5.SetActive(true);
		Destroy (p1);
		Destroy (p2);
		Destroy (p3);
		Destroy (p4);
	}
	
	public void useStreeingNow()
	{

	}
	public void useBTNnow()
	{

	}
	
	public void useTiltNow()
	{

	}

}
