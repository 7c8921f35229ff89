/*
 * Drives one level's menu and pause flow. Awake hides every panel and fills the objective text for
 * PlayerPositionManager.currentLevel, then Start freezes play behind the objective screen until
 * hideObjective resumes it. Pause, times-up, failure and completion each show their panel, set
 * Time.timeScale to 0 and TimeManager.isTimerPaused to true, and request a Kaizen.Ads ad when one
 * exists. Completion adds a per-level cash reward and saves an unlock flag, and nextLevel then
 * increments the level index and reloads the loading scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {
    
    public ZenviNia mGameSim;
	public AudioSource mAudioSource;
	public AudioClip bgMusic;
	public AudioClip levelCompleteSound;
	public TimeManager mTimeManager;
	public PlayerPositionManager mPlayerPosManager;
	public Text cashEarn;
  	public GameObject pauseMenu;
   	public GameObject levelFailedMenu;
    public GameObject levelCompleteMenu;  
    public GameObject timesUp;
    public GameObject objectiveMenu;

	public Text objText;

    /// <summary>
    /// Set in Awake, so it refers to the most recently awakened GameManager.
    /// </summary>
    public static GameManager instance;


	void Awake()
    {
		instance = this;
		// Time.timeScale is global and survives scene loads, so a restart from a frozen menu would
		// otherwise begin paused.
		Time.timeScale=1;
		pauseMenu.SetActive (false);
		levelFailedMenu.SetActive (false);
		levelCompleteMenu.SetActive (false);
		objectiveMenu.SetActive (false);
		timesUp.SetActive (false);
		objectiveSetter (PlayerPositionManager.currentLevel);
	
	}

   
    // Use this for initialization
    void Start ()  
    {
		showObjectives ();

		mAudioSource.clip = bgMusic;
		mAudioSource.Play ();
	
	}

	
	public void showObjectives()
	{
		// Freezing sets both the time scale and the TimeManager flag; resumeGame and hideObjective
		// clear both.
		Time.timeScale = 0;
		objectiveMenu.SetActive (true);
		TimeManager.isTimerPaused = true;

	}
	public void readForGame()
	{
		Time.timeScale=1;
			hideObjective ();
		
	}
	public void hideObjective()
	{
		objectiveMenu.SetActive (false);
		// GameObject.Find looks the camera up by name on each call; a missing object or
		// RotationCam component throws here.
		GameObject.Find ("AnimationCamera"). GetComponent<RotationCam>().enabled=true;
		
		Time.timeScale=1;
		TimeManager.isTimerPaused = false;
		
	}
	public void pauseGame()
	{
		pauseMenu.SetActive (true);
		Time.timeScale=0;
		TimeManager.isTimerPaused = true;
		
		// Unity's object truth test skips the ad when no ad object exists.
		if(Kaizen.Ads)
		{
			Kaizen.Ads.ShowGamePauseAd();

		}
	}
	public void resumeGame()
	{
		pauseMenu.SetActive (false);
		Time.timeScale=1;
		TimeManager.isTimerPaused = false;
	}
	public void restartGame()
	{
		// Reloads through the loading scene without changing currentLevel, unlike nextLevel.
		Application.LoadLevel("loading");
	}
	
	public void timesUpNow()
	{
		timesUp.SetActive (true);
		TimeManager.isTimerPaused = true;
		Time.timeScale=0;
		
		
		if(Kaizen.Ads)
		{
			Kaizen.Ads.ShowLevelFailedAd();
			
		}
	}
	public void levelFailed()
	{
		levelFailedMenu.SetActive (true);
		TimeManager.isTimerPaused = true;
		Time.timeScale=0;
		
		if(Kaizen.Ads)
		{
			Kaizen.Ads.ShowLevelFailedAd();
			
		}
		
		
	}
	public void levelComplete()
	{
		levelCompleteMenu.SetActive (true);
		// Both calls read currentLevel before nextLevel increments it; unlocking again in
		// nextLevel just writes the same flag as 1 again.
		cashEarned (PlayerPositionManager.currentLevel);
		unlockLevels(PlayerPositionManager.currentLevel);
		
		Time.timeScale=0;
		TimeManager.isTimerPaused = true;
		
		
		if(Kaizen.Ads)
		{
			Kaizen.Ads.ShowLevelCompleteAd();
			
		}
	}
	public void playLevelCompleteSounds()
	{
		mAudioSource.clip = levelCompleteSound;
		mAudioSource.Play ();
	}
	/// <summary>
	/// Levels 0 to 9 use the same objective index; any other number leaves objText as it was.
	/// </summary>
	private void objectiveSetter(int number)
	{
	switch (number)
		{
		case 0:
			objText.text = mGameSim.levelObjectives[0];
			break;
		case 1:
			objText.text = mGameSim.levelObjectives[1];
			break;
		case 2:
			objText.text = mGameSim.levelObjectives[2];
			break;
		case 3:
			objText.text = mGameSim.levelObjectives[3];
			break;
		case 4:
			objText.text = mGameSim.levelObjectives[4];
			break;
		case 5:
			objText.text = mGameSim.levelObjectives[5];
			break;
		case 6:
			objText.text = mGameSim.levelObjectives[6];
			break;
		case 7:
			objText.text = mGameSim.levelObjectives[7];
			break;
		case 8:
			objText.text = mGameSim.levelObjectives[8];
			break;
		case 9:
			objText.text = mGameSim.levelObjectives[9];
			break;
		}
	}
	/// <summary>
	/// Completing level n sets the flag for level n + 1, e.g. 0 sets levelTwo; level 9 and beyond
	/// set nothing.
	/// </summary>
	private void unlockLevels(int number)
	{

		switch (number) 
		{
		case 0:
			PlayerPrefs.SetInt("levelTwo",1);
			break;
		case 1:
			PlayerPrefs.SetInt("levelThere",1);
			break;
		case 2:
			PlayerPrefs.SetInt("levelFour",1);
			break;
		case 3:
			PlayerPrefs.SetInt("levelFive",1);
			break;
		case 4:
			PlayerPrefs.SetInt("levelSix",1);
			break;
		case 5:
			PlayerPrefs.SetInt("levelSeven",1);
			break;
		case 6:
			PlayerPrefs.SetInt("levelEight",1);
			break;
		case 7:
			PlayerPrefs.SetInt("levelNine",1);
			break;
		case 8:
			PlayerPrefs.SetInt("levelTen",1);
			break;
		}

		
	}
	/// <summary>
	/// The reward rises 1000 per level through level 6, then 8000, 10000 and 12000; e.g. with 500
	/// cash, level 2 shows Cash Earned 3500 and saves 3500 at once. Levels 7 to 9 use a different
	/// label prefix.
	/// </summary>
	private void cashEarned(int number)
	{

		switch (number)
		{
		case 0:
			cashEarn.text = "Cash Earned " + (Kaizen.PLAYER_CASH += 1000);
			PlayerPrefs.SetInt ("PLAYER_CASH",Kaizen.PLAYER_CASH);
			break;
		case 1:
			cashEarn.text = "Cash Earned " + (Kaizen.PLAYER_CASH += 2000);
			PlayerPrefs.SetInt ("PLAYER_CASH",Kaizen.PLAYER_CASH);
			break;
		case 2:
			cashEarn.text = "Cash Earned " + (Kaizen.PLAYER_CASH += 3000);
			PlayerPrefs.SetInt ("PLAYER_CASH",Kaizen.PLAYER_CASH);
			break;
		case 3:
			cashEarn.text = "Cash Earned " + (Kaizen.PLAYER_CASH += 4000);
			PlayerPrefs.SetInt ("PLAYER_CASH",Kaizen.PLAYER_CASH);
			break;
		case 4:
			cashEarn.text = "Cash Earned " + (Kaizen.PLAYER_CASH += 5000);
			PlayerPrefs.SetInt ("PLAYER_CASH",Kaizen.PLAYER_CASH);
			break;
		case 5:
			cashEarn.text = "Cash Earned " + (Kaizen.PLAYER_CASH += 6000);
			PlayerPrefs.SetInt ("PLAYER_CASH",Kaizen.PLAYER_CASH);
			break;
		case 6:
			cashEarn.text = "Cash Earned " + (Kaizen.PLAYER_CASH += 7000);
			PlayerPrefs.SetInt ("PLAYER_CASH",Kaizen.PLAYER_CASH);
			break;
		case 7:
			cashEarn.text = "Total Cash" + (Kaizen.PLAYER_CASH += 8000);
			PlayerPrefs.SetInt ("PLAYER_CASH",Kaizen.PLAYER_CASH);
			break;
		case 8:
			cashEarn.text = "Total Cash" + (Kaizen.PLAYER_CASH += 10000);
			PlayerPrefs.SetInt ("PLAYER_CASH",Kaizen.PLAYER_CASH);
			break;
		case 9:
			cashEarn.text = "Total Cash" + (Kaizen.PLAYER_CASH += 12000);
			PlayerPrefs.SetInt ("PLAYER_CASH",Kaizen.PLAYER_CASH);
			break;
		}
	}


	public void nextLevel()
	{
		// Runs while this scene's TimeManager still exists, before the load below.
		mTimeManager.setPlayerCash ();
		levelCompleteMenu.SetActive (false);
		Time.timeScale=1;

		unlockLevels(PlayerPositionManager.currentLevel);
		// currentLevel is static, so the increment survives the scene load that follows.
		PlayerPositionManager.currentLevel++;
		Application.LoadLevel("loading");
	}
	public void backToMain()
	{
		// Loads the scene at build index 1 directly rather than through the loading scene, then
		// requests the ad.
		Application.LoadLevel(1);
		
		if(Kaizen.Ads)
		{
			Kaizen.Ads.ShowBackToMainAd();
			
		}
		
	}
	

}
