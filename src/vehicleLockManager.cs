/*
 * Runs a vehicle selection screen that browses the cars array, shows each car's stats and price,
 * and lets the player buy or play. Unlock state is stored in PlayerPrefs under each car's Name,
 * and Awake unlocks the first car. Buying deducts Kaizen.PLAYER_CASH, saves it and reloads the
 * scene so that Awake rereads the locks, while playing hands the index to TruckSwitchManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class vehicleLockManager : MonoBehaviour {
	
	//Slider
	[Header("Slilder from Description")]
	public Slider speedSlider;
	public Slider powerSlider;
	public Slider handlingSlider;

	public GameObject outOfCash;
	public GameObject truckHolder;
	//Text
	[Header("Text Fields")]
	public Text plyerCash;
	public Text priceText;
	//Buttons
	[Header("Button Fields")]
	public GameObject buyBTN;
	public GameObject playBTN;
	public GameObject priceTextHolder;

	public Vehicle[] cars;
	/// <summary>
	/// The selected car; moveLeft and moveRight change it, and buyVehicle and playGame read it.
	/// </summary>
	int index = 0;
	int currentCarPrice;
	public string levelName;

	void Awake () {
		PlayerPrefs.SetInt (cars[0].Name, 1);
	
		Time.timeScale = 1.0f;
		plyerCash.text = "" + Kaizen.PLAYER_CASH;
		outOfCash.SetActive (false);
		checkforCarLock ();
	}

	void Start()
	{
		changeDiscription (index);
	}

	/// <summary>
	/// A key that was never set reads as 0, so any car not yet bought is locked.
	/// </summary>
	void checkforCarLock()
	{
		for (int i=0; i<cars.Length; i++) {	
			if(PlayerPrefs.GetInt(cars[i].Name)==0)
			{
				cars[i].isLocked = true;
			}
			else
			{
				cars[i].isLocked = false;
			}
		}
	}

	/// <summary>
	/// Activates only the chosen car and shows Play for unlocked cars, or Buy and the price for
	/// locked ones.
	/// </summary>
	public void changeDiscription(int number)
	{
		for (int i=0; i<cars.Length; i++) {
			if(number == i)
			{
				cars[i].CarObject.SetActive(true);
				currentCarPrice = cars[i].price;
				// Stats use a 0 to 100 scale, e.g. a speed of 75 fills 0.75 of the slider.
				speedSlider.value = cars[i].speed/100.0f;
				powerSlider.value = cars[i].power/100.0f;
				handlingSlider.value = cars[i].handeling/100.0f;
				priceText.text = ""+currentCarPrice;
				if(cars[i].isLocked == false)
				{

					playBTN.SetActive(true);
					buyBTN.SetActive(false);
					priceTextHolder.SetActive(false);

				}
				else
				{

					playBTN.SetActive(false);
					buyBTN.SetActive(true);
					priceTextHolder.SetActive(true);
				}

			}else{
				cars[i].CarObject.SetActive(false);
			}
		}
	}
	public void playGame()
	{
		TruckSwitchManager.SELECTED_TRUCK = index;
		Application.LoadLevel (levelName);
	}
	public void buyVehicle()
	{

			Debug.Log ("value of index is "+index);

			// currentCarPrice was set by changeDiscription for the same index.
			if(Kaizen.PLAYER_CASH>=currentCarPrice)
			{
			
				Kaizen.PLAYER_CASH =Kaizen.PLAYER_CASH-currentCarPrice;
			
				PlayerPrefs.SetInt("PLAYER_CASH",Kaizen.PLAYER_CASH);
			
				PlayerPrefs.SetInt(cars[index].Name,1);
				
				// Reloading the scene reruns Awake, which refreshes the cash text and the lock
				// flags.
				Application.LoadLevel (Application.loadedLevel);
			
			}else
			{
			
				ShowOutOfCash();
			}

	}

	public void moveLeft()
	{
		// Wraps around: moving left from 0 goes to cars.Length - 1.
		if (index <= 0)
		{index = cars.Length;
			index--;
		}
		else
		{
			index--;
		}
		changeDiscription (index);
	}

	public void moveRight()
	{
		// Moving right from the last car wraps to 0.
		if (index >= cars.Length-1)
		{
			index = -1;
			index++;
		}
		else{
			index++;
		}
		changeDiscription (index);
	}

	public void showRewaredVideo()
	{
		if (Kaizen.Ads)
		{
			Kaizen.Ads.ShowRewardBasedVideo(); 
		}
	}

	/// <summary>
	/// Hides the vehicle display and shows the out-of-cash panel; backToSelection reverses it.
	/// </summary>
	void ShowOutOfCash()
	{
		truckHolder.SetActive (false);
		outOfCash.SetActive (true);

	}

	public void backToSelection()
	{
		truckHolder.SetActive (true);
		outOfCash.SetActive (false);
	}

	public void backToMain()
	{
		Application.LoadLevel ("startMenu");
	}

}
