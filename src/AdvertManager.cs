/*
 * Shows an interstitial through the ad plug-in from a singleton that is kept across scene loads.
 */
using AdmobAdLib;

public class AdvertManager : Singleton<AdvertManager>
{
    public void ShowAdmobInterstitial()
    {
        AdmobAd.Instance().ShowInterstitialAd();
    }
}
