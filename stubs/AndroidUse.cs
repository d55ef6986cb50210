// Stand-in for the phone side (interstitial ads, purchases, play statistics): each call prints what the
// phone would do. A purchase always answers unpaid and never calls the game back.
using UnityEngine;

public class AndroidUse
{
    public static AndroidUse m_AndroidUse = new AndroidUse();

    public void ShowInterstitial()
    {
        Debug.Log("AndroidUse: interstitial ad asked for");
    }

    public void gameStart()
    {
        Debug.Log("AndroidUse: gameStart reported");
    }

    public void gameEnd()
    {
        Debug.Log("AndroidUse: gameEnd reported");
    }

    public void gameQuit()
    {
        Debug.Log("AndroidUse: gameQuit reported");
        Application.Quit();
    }

    public void BuyHelp()
    {
        Debug.Log("AndroidUse: purchase not paid");
    }
}
