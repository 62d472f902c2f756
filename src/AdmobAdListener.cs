/*
 * Relays AdMob banner and interstitial callbacks from the static AdmobAdAgent events to local
 * handlers that log when debug is on. It also asks for a new ad after a failed load or after an
 * interstitial is closed. Awake registers this object with AdmobAdAgent and touches the AdmobAd
 * singleton. OnEnable and OnDisable then attach and detach the same twelve handlers.
 */
using UnityEngine;
using AdmobAdLib;

public class AdmobAdListener : MonoBehaviour
{
	/// <summary>
	/// When true, every handler writes its event name to the Unity console, prefixed with the
	/// runtime type name.
	/// </summary>
	public bool debug = true;
	/// <summary>
	/// Static, so all instances of this component share one flag. It is passed by reference, so
	/// RetainGameObject may change it.
	/// </summary>
	private static bool _instanceFound = false;

	private void Awake()
	{
		AdmobAdAgent.RetainGameObject( ref _instanceFound, gameObject, null );
		// The returned instance is not kept; later calls fetch it again through Instance().
		AdmobAd.Instance();
	}
	
	private void OnEnable()
	{
		// These events are static members of AdmobAdAgent, so each subscription must be matched by
		// its removal in OnDisable. Otherwise a disabled or destroyed listener would still be
		// invoked.
		AdmobAdAgent.OnReceiveAd += OnReceiveAd;
		AdmobAdAgent.OnFailedToReceiveAd += OnFailedToReceiveAd;
		AdmobAdAgent.OnPresentScreen += OnPresentScreen;
		AdmobAdAgent.OnDismissScreen += OnDismissScreen;
		AdmobAdAgent.OnLeaveApplication += OnLeaveApplication;
		
		AdmobAdAgent.OnReceiveAdInterstitial += OnReceiveAdInterstitial;
		AdmobAdAgent.OnFailedToReceiveAdInterstitial += OnFailedToReceiveAdInterstitial;
		AdmobAdAgent.OnPresentScreenInterstitial += OnPresentScreenInterstitial;
		AdmobAdAgent.OnDismissScreenInterstitial += OnDismissScreenInterstitial;
		AdmobAdAgent.OnLeaveApplicationInterstitial += OnLeaveApplicationInterstitial;
		
		AdmobAdAgent.OnAdShown += OnAdShown;
		AdmobAdAgent.OnAdHidden += OnAdHidden;
	}
	
	private void OnDisable()
	{
		AdmobAdAgent.OnReceiveAd -= OnReceiveAd;
		AdmobAdAgent.OnFailedToReceiveAd -= OnFailedToReceiveAd;
		AdmobAdAgent.OnPresentScreen -= OnPresentScreen;
		AdmobAdAgent.OnDismissScreen -= OnDismissScreen;
		AdmobAdAgent.OnLeaveApplication -= OnLeaveApplication;
		
		AdmobAdAgent.OnReceiveAdInterstitial -= OnReceiveAdInterstitial;
		AdmobAdAgent.OnFailedToReceiveAdInterstitial -= OnFailedToReceiveAdInterstitial;
		AdmobAdAgent.OnPresentScreenInterstitial -= OnPresentScreenInterstitial;
		AdmobAdAgent.OnDismissScreenInterstitial -= OnDismissScreenInterstitial;
		AdmobAdAgent.OnLeaveApplicationInterstitial -= OnLeaveApplicationInterstitial;
		
		AdmobAdAgent.OnAdShown -= OnAdShown;
		AdmobAdAgent.OnAdHidden -= OnAdHidden;
	}
	


    private void OnReceiveAd()
    {
        if(debug) { Debug.Log(GetType().ToString() + " - OnReceiveAd() Fired.");}
    }
    
    private void OnFailedToReceiveAd(string err)
    {
        if(debug) { Debug.Log(GetType().ToString() + " - OnFailedToReceiveAd() Fired. Error: " + err);}
        
        // Each banner failure at once requests another smart banner at the top right, so repeated
        // failures lead to repeated load requests.
        AdmobAd.Instance().LoadBannerAd(AdmobAd.BannerAdType.SmartBanner, AdmobAd.AdLayout.TopRight, true);
    }
    
    private void OnPresentScreen()
    {
        if(debug) { Debug.Log(GetType().ToString() + " - OnPresentScreen() Fired.");}
    }
    
    private void OnDismissScreen()
    {
        if(debug) { Debug.Log(GetType().ToString() + " - OnDismissScreen() Fired.");}

    }
    
    private void OnLeaveApplication()
    {
        if(debug) { Debug.Log(GetType().ToString() + " - OnLeaveApplication() Fired.");}
    }
	
    private void OnReceiveAdInterstitial()
    {
        if(debug) { Debug.Log(GetType().ToString() + " - OnReceiveAdInterstitial() Fired.");}
    }
    
    private void OnFailedToReceiveAdInterstitial(string err)
    {
        if(debug) { Debug.Log(GetType().ToString() + " - OnFailedToReceiveAdInterstitial() Fired. Error: " + err);}
        
        // A failed interstitial load is requested again right after the failure is reported.
        AdmobAd.Instance().LoadInterstitialAd(true);
    }
    
    private void OnPresentScreenInterstitial()
    {		
        if(debug) { Debug.Log(GetType().ToString() + " - OnPresentScreenInterstitial() Fired.");}
    }
    
    private void OnDismissScreenInterstitial()
    {
        if(debug) { Debug.Log(GetType().ToString() + " - OnDismissScreenInterstitial() Fired.");}
        // Once a shown interstitial is closed, a fresh one is requested in its place.
        AdmobAd.Instance().LoadInterstitialAd(true);
    }
    
    private void OnLeaveApplicationInterstitial()
    {
        if(debug) { Debug.Log(GetType().ToString() + " - OnLeaveApplicationInterstitial() Fired.");}
    }
	
    private void OnAdShown()
    {
        if(debug) { Debug.Log(GetType().ToString() + " - OnAdShown() Fired.");}
    }
    
    private void OnAdHidden()
    {
        if(debug) { Debug.Log(GetType().ToString() + " - OnAdHidden() Fired.");}
    }
}
