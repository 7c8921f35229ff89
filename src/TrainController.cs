/*
 * Drives every train object in players along splineMove paths from two UI sliders: playerSlider
 * sets the speed each frame and turnSlider picks a left or right turn. Start puts the trains on
 * the current level's starting path, and ChangeTrackLeft and ChangeTrackRight move them onto the
 * next pathSwicther entry. A static instance and static turn flags are shared with TrackSwitcher,
 * which also receives the speed-limit state and the level-failed call.
 */
using UnityEngine;
using System.Collections;
using SWS;
using UnityEngine.UI;

public class TrainController : MonoBehaviour {

	public Slider playerSlider;
	public Slider turnSlider;
	public Image sliderHandler;
	public GameObject[] players;
	/// <summary>
	/// Indexed by the running turn counter, not by level, so each ChangeTrack call reads the next
	/// entry.
	/// </summary>
	public PathManager[] pathSwicther;
	public PathManager[] startPath;
	/// <summary>
	/// Static fields persist across scene loads, so Awake and Start both reset these flags.
	/// </summary>
	public static bool isTrackSwitchLeft = false;
	public static bool isTrackSwitchRight;
	/// <summary>
	/// Reloaded from currLevelTurnsCount in Start and used as the next index into pathSwicther.
	/// </summary>
	static int trainTurnCounterCurrLevel;
	public static TrainController instance;
	public Text trainCurrSpeed;
	public Text trainMaxSpeed;
	/// <summary>
	/// Per-level tables, all indexed by PlayerPositionManager.currentLevel.
	/// </summary>
	public int[] currLevelTurnsCount;
	public int[] trainStartingPoint;
	public int[] speedMultiplier;
	/// <summary>
	/// Slider fraction for the level's speed limit, where a slider value of 1.0 shows as 150.
	/// </summary>
	public float[] trainSpeedLimiter;
	
	int MAX_SPEED;
	/// <summary>
	/// Set once the slider passes 0.02 and cleared when ConstantSpeed finishes, arming the stop
	/// sequence.
	/// </summary>
	bool isTrainStop;
	/// <summary>
	/// False after MaxSpeed finds the slider over the limit; while false, Update keeps turning the
	/// handle red.
	/// </summary>
	bool isSpeedInRange = true;

	void Awake() {
		instance = this;
		isTrackSwitchLeft = false;
		isTrackSwitchRight = false;
		// Every turn slider change runs ValueChangeCheck, including the reset to 0.5 in the
		// ChangeTrack methods.
		turnSlider.onValueChanged.AddListener (delegate {
			ValueChangeCheck ();
		});
		trainCurrSpeed.text = "0 KMH";
		trainMaxSpeed.text = "150 KM";
		MAX_SPEED = 0;
		isSpeedInRange = true;
		isTrainStop = false;

	}

	void Start () {
		trainTurnCounterCurrLevel = currLevelTurnsCount[PlayerPositionManager.currentLevel];
		print (trainTurnCounterCurrLevel);
		isTrackSwitchLeft = false;
		isTrackSwitchRight = false;
		for(int i=0; i<players.Length; i++){
			players[i].GetComponent<splineMove> ().startPoint = trainStartingPoint[PlayerPositionManager.currentLevel];
			players[i].GetComponent<splineMove> ().SetPath (startPath[PlayerPositionManager.currentLevel]);
		}

	}
	
	/// <summary>
	/// Values from 0.3 to 0.7 change nothing, so the previous choice stays; above 0.7 selects right
	/// and below 0.3 selects left, mirrored into TrackSwitcher.
	/// </summary>
	public void ValueChangeCheck()
	{
		if (turnSlider.value >0.7f) {
			isTrackSwitchRight = true;
			isTrackSwitchLeft = false;
			TrackSwitcher.isTurnRight = true;
			TrackSwitcher.isTurnLeft = false;

		} else if(turnSlider.value<0.3f){
			isTrackSwitchLeft = true;
			isTrackSwitchRight = false;
			TrackSwitcher.isTurnRight = false;
			TrackSwitcher.isTurnLeft = true;
		}
	}

	void Update () {



		for (int i=0; i<players.Length; i++) {
			// Speed is the slider fraction times the level multiplier, e.g. 0.5 with a multiplier
			// of 20 gives 10.
			players[i].GetComponent<splineMove> ().ChangeSpeed(playerSlider.value*speedMultiplier[PlayerPositionManager.currentLevel]);
			if(playerSlider.value>0.02f){
				isTrainStop = true;
			}
			// Once the train has moved and the slider drops back under 0.02, the stop sequence
			// starts.
			if(playerSlider.value<0.02f && isTrainStop){
				StartCoroutine(ConstantSpeed ());
			}
		}
		// A slider of 1.0 maps to 150, e.g. 0.42 × 150 = 63 KMH.
		trainCurrSpeed.text = (Mathf.Round(playerSlider.value*150.0f)).ToString()+" KMH";
		if (playerSlider.value < trainSpeedLimiter[PlayerPositionManager.currentLevel]) {
			sliderHandler.GetComponent<Image> ().color = Color.white;
			TrackSwitcher.isSpeedWithInRange = true;
		}
		if (!isSpeedInRange && playerSlider.value > trainSpeedLimiter[PlayerPositionManager.currentLevel]) {
				sliderHandler.GetComponent<Image> ().color = Color.red;
				TrackSwitcher.isSpeedWithInRange = false;
			}
		}
	/// <summary>
	/// Holds a speed of 2 for three seconds, then sets 0 and clears isTrainStop.
	/// </summary>
	IEnumerator ConstantSpeed(){

		for (int i=0; i<players.Length; i++) {
			players[i].GetComponent<splineMove> ().ChangeSpeed (2.0f);
		}
		yield return new WaitForSeconds (3.0f);
		for (int i=0; i<players.Length; i++) {
			players[i].GetComponent<splineMove> ().ChangeSpeed (0.0f);
		}
		isTrainStop = false;
	}


	public void MaxSpeed(){
		// Shows the limit on the same 150 scale, e.g. a limiter of 0.4 shows 60 KM.
		trainMaxSpeed.text = (trainSpeedLimiter[PlayerPositionManager.currentLevel]*150.00f).ToString ()+" KM";
		if (playerSlider.value > trainSpeedLimiter[PlayerPositionManager.currentLevel]) {
			sliderHandler.GetComponent<Image> ().color = Color.red;
			isSpeedInRange = false;
		}		
	}
	/// <summary>
	/// Over the limit fails the level; otherwise it restores the 150 KM label, the white handle and
	/// the in-range state that MaxSpeed changed.
	/// </summary>
	public void CheckSpeedLimit(){
		if (playerSlider.value > trainSpeedLimiter[PlayerPositionManager.currentLevel]) {
			TrackSwitcher.instance.LevelFailed();
		}else{
			trainMaxSpeed.text = "150 KM";
			sliderHandler.GetComponent<Image> ().color = Color.white;
			isSpeedInRange = true;
		}
	}


	/// <summary>
	/// Resets the turn slider to the neutral 0.5, which ValueChangeCheck ignores. The path changes
	/// only when left was not selected, and the counter advances either way, so each call consumes
	/// one entry: a counter of 3 uses entry 3, then 4.
	/// </summary>
	public void ChangeTrackLeft(){
		turnSlider.value = 0.5f;
		if (!isTrackSwitchLeft) {

			for(int i=0; i<players.Length; i++){
				players[i].GetComponent<splineMove> ().SetPath (pathSwicther [trainTurnCounterCurrLevel]);
			}
		}
			trainTurnCounterCurrLevel += 1;		
			isTrackSwitchLeft = false;
			isTrackSwitchRight = false;
			TrackSwitcher.isTurnLeft = false;
		}
	/// <summary>
	/// Same steps as ChangeTrackLeft, keyed on the right flag.
	/// </summary>
	public void ChangeTrackRight(){
		turnSlider.value = 0.5f;
		if (!isTrackSwitchRight) {
			
			for(int i=0; i<players.Length; i++){
				players[i].GetComponent<splineMove> ().SetPath (pathSwicther [trainTurnCounterCurrLevel]);
			}
		}
		trainTurnCounterCurrLevel += 1;
			isTrackSwitchRight = false;
			isTrackSwitchLeft = false;
			TrackSwitcher.isTurnRight = false;
		}
	/// <summary>
	/// Shows or hides the whole turn slider GameObject.
	/// </summary>
	public void TurnSliderInteractableOn(){
		turnSlider.gameObject.SetActive (true);
	}
	public void TurnSliderInteractableOff(){
		turnSlider.gameObject.SetActive (false);
	}
}
