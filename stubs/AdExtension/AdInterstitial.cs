// Stand-in for the ad library's AdInterstitial, full-screen ads and reward movies (the ad library is not here); global namespace, as the game names it without a using.
using AdExtension;
using UnityEngine;

public class AdInterstitial : Singleton<AdInterstitial>
{
    public delegate void MovieEvent(string movietype, MovieState state, object log);

    // Listeners for movie results.
    public static event MovieEvent OnMovieEvent;

    // Set by the game before it sends the player out of the app: the next interstitial is skipped.
    public static bool IsExclusion;
    // A reward movie is ready.
    public static bool IsMovie = true;
    // How many interstitials were shown, for the tests.
    public static int InterstitialsShown;

    public void Init() { Debug.Log("ad: interstitial init"); }

    public void InterstitialShow()
    {
        if (IsExclusion)
        {
            IsExclusion = false;
            Debug.Log("ad: interstitial skipped");
            return;
        }
        InterstitialsShown++;
        Debug.Log("ad: interstitial");
    }

    public void StageSelectAdShow()
    {
        InterstitialsShown++;
        Debug.Log("ad: stage select interstitial");
    }

    public void MovieDispose() { Debug.Log("ad: movie dispose"); }

    // The movie ends at once: FINISH goes to the listeners.
    public void MovieShow()
    {
        Debug.Log("ad: movie");
        Debug.Log("ad: movie finish");
        OnMovieEvent?.Invoke("movie", MovieState.FINISH, null);
    }
}
