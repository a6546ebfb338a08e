/*
 * Lazily creates one shared Actions object that loads a top banner and an interstitial through the
 * Google Mobile Ads API and shows them on demand. intializeAllAds must run before visibleAdmob or
 * showAdmobIntertitial, because those call into the fields it fills.
 */
using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;

public class Actions
{
    /// <summary>
    /// Set on first read of Instance; the private constructor stops other code from making more.
    /// </summary>
    static Actions instance;
    BannerView banner;
    InterstitialAd interstitial;
    private Actions()
    {

    }
    public static Actions Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new Actions();
            }
            return instance;
        }
    }
    void Start()
    {
    }
    void Update()
    {
    }
    public void intializeAllAds()
    {
        RequestAdmob();
        RequestInterstitial();
    }
    public void RequestAdmob()
    {
        Debug.Log("admob is shwoing");
        string adUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";
        banner = new BannerView(adUnitId, AdSize.Banner, AdPosition.Top);
        AdRequest request = new AdRequest.Builder().Build();
        banner.LoadAd(request);
        banner.Show();

        
    }
    public void RequestInterstitial()
    {
        Debug.Log("admob interstitial is shwoing");
        string interstitial_id = "ca-app-pub-XXXXXXXXXXXXXXXX/YYYYYYYYYY";
        interstitial = new InterstitialAd(interstitial_id);
        AdRequest request = new AdRequest.Builder().Build();
        // Only loads; nothing appears until showAdmobIntertitial calls Show.
        interstitial.LoadAd(request);
    }
    public void visibleAdmob()
    {
        banner.Show();
    }
    public void showAdmobIntertitial()
    {
        interstitial.Show();
    }
    public void showAppLovin()
    {
        // Uses the AppLovin plugin, not the fields above.
        AppLovin.ShowInterstitial();
    }
}
