// Stand-in for the ad service: each call only prints which ad it would show. It pays nothing.
using UnityEngine;

public class AdsManager : MonoBehaviour
{
	public void ShowGamePauseAd() => Show("game pause");
	public void ShowLevelFailedAd() => Show("level failed");
	public void ShowLevelCompleteAd() => Show("level complete");
	public void ShowBackToMainAd() => Show("back to main");
	public void ShowRewardBasedVideo() => Show("rewarded video");
	static void Show(string ad) => Debug.Log("ad: " + ad);
}
