/// <summary>
/// The player's cash, which the garage spends and the levels pay, and the ad service.
/// </summary>
public static class Kaizen {

	public static int PLAYER_CASH;
	public static AdsManager Ads;
}
