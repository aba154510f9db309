// Stands in for the game's ad service, with no network: it records the banner and logs each interstitial.
using System.Collections;
using UnityEngine;

public class Admob_Ads : MonoBehaviour
{
    public static Admob_Ads instance;
    public bool bannerShown;

    void Awake()
    {
        instance = this;
    }

    public void show_BannerAds()
    {
        bannerShown = true;
        Debug.Log("Banner ad shown");
    }

    public void hide_BannerAds()
    {
        bannerShown = false;
        Debug.Log("Banner ad hidden");
    }

    public IEnumerator Show_Unity_AdmobInterStitial(float delay, int network)
    {
        yield return new WaitForSecondsRealtime(delay);
        Debug.Log((network == 0 ? "Unity" : "AdMob") + " interstitial shown");
    }
}
