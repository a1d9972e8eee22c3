// Stand-in for the ad library's AdUtility (the ad library is not here); global namespace, as the game names it without a using.
public static class AdUtility
{
    // Ads are on, as for a player who paid nothing.
    public static bool IsAd = true;
}
