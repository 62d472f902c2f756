// Stand-in for the AdMob plug-in, an ad service not rebuilt here: there is no ad network, so each
// ad is a blank one, served at once.
using System;
using UnityEngine;

namespace AdmobAdLib;

public static class AdmobAdAgent
{
    public static Action OnReceiveAd, OnPresentScreen, OnDismissScreen, OnLeaveApplication, OnAdShown, OnAdHidden;
    public static Action OnReceiveAdInterstitial, OnPresentScreenInterstitial, OnDismissScreenInterstitial, OnLeaveApplicationInterstitial;
    public static Action<string> OnFailedToReceiveAd, OnFailedToReceiveAdInterstitial;

    // The first call sets the flag and keeps the object across scene loads; a later one destroys it.
    public static void RetainGameObject(ref bool found, GameObject go, GameObject[] others)
    {
        if (found)
        {
            UnityEngine.Object.Destroy(go);
        }
        else
        {
            found = true;
            UnityEngine.Object.DontDestroyOnLoad(go);
        }
    }
}

public class AdmobAd
{
    public enum BannerAdType { SmartBanner }
    public enum AdLayout { TopRight }

    private static readonly AdmobAd _instance = new AdmobAd();
    private bool _interstitialReady;

    public static AdmobAd Instance() => _instance;

    public void LoadBannerAd(BannerAdType type, AdLayout layout, bool testing)
    {
        AdmobAdAgent.OnReceiveAd?.Invoke();
        AdmobAdAgent.OnAdShown?.Invoke();
    }

    public void LoadInterstitialAd(bool testing)
    {
        _interstitialReady = true;
        AdmobAdAgent.OnReceiveAdInterstitial?.Invoke();
    }

    // Uses up the ready interstitial, which is closed at once.
    public void ShowInterstitialAd()
    {
        if (!_interstitialReady)
        {
            AdmobAdAgent.OnFailedToReceiveAdInterstitial?.Invoke("no interstitial is loaded");
            return;
        }
        _interstitialReady = false;
        AdmobAdAgent.OnPresentScreenInterstitial?.Invoke();
        AdmobAdAgent.OnDismissScreenInterstitial?.Invoke();
    }
}
