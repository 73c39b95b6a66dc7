using GoogleMobileAds.Api;
using System;
using UnityEngine;


/// <summary>
/// Implementa i Callback di AdMob
/// Semplifica la chiamata al SDK
/// </summary>
public class AdMobUseCase
{

    //AdMob parameters

    private static bool isInited = false;

    /// <summary>
    /// These flags make each request idempotent; the banner flag is cleared again only by
    /// DestroyBanner.
    /// </summary>
    private static bool bannerInited = false;
    private static bool videoRewardInited = false;

    /// <summary>
    /// Set by the rewarded callback and read when the video closes, to tell a finished view from a
    /// cancelled one.
    /// </summary>
    private static bool videoRewardShownCompleted = false;

    /// <summary>
    /// Results shared with the callbacks are written under this lock; readers should take it too.
    /// </summary>
    public static System.Object ThreadLock = new System.Object();
    public static bool InterstitialShown = false;
    public static bool VideoRewardCompleted = false;
    public static bool VideoRewardCancelled = false;
    

    //Ads variable
    private static BannerView bannerHomeView;
    private static RewardBasedVideoAd rewardBasedVideo;
    private static InterstitialAd interstitial;


    /// <summary>
    /// Inizializza AdMob
    /// </summary>
	public static void Init()
    {
        //init Adv
        if (!isInited)
        {
            MobileAds.Initialize(ApplicationRepository.GetAdMobId());
        }
        // Set outside the if so later calls skip Initialize; this is harmless because it only ever
        // changes false to true.
        isInited = true;
    }

    public static void RequestBanner()
    {
        // Only one banner is created until DestroyBanner resets the flag, so repeated calls do not
        // stack views.
        if (!bannerInited)
        {
            bannerHomeView = new BannerView(ApplicationRepository.GetAdMobBannerHomeId(), AdSize.SmartBanner, AdPosition.Bottom);
            
            bannerHomeView.LoadAd(ADVUtils.AdMobRequest());
            bannerInited = true;
            
        }
    }

    /// <summary>
    /// Show AdMob Banner
    /// </summary>
    public static void ShowBanner()
    {
        if (bannerHomeView != null)
        {
            bannerHomeView.Show();
        }
    }

    /// <summary>
    /// Hide AdMob Banner
    /// </summary>
    public static void HideBanner()
    {
        if (bannerHomeView != null)
        {
            bannerHomeView.Hide();
        }
    }

    /// <summary>
    /// Destroy AdMob Banner
    /// </summary>
    public static void DestroyBanner()
    {
        if (bannerHomeView != null)
        {
            bannerHomeView.Destroy();
            // Nulling the view and clearing the flag lets RequestBanner build a new banner.
            bannerHomeView = null;
            bannerInited = false;
        }
    }

    /// <summary>
    /// AdMob Callback
    /// Called when an ad request has successfully loaded.
    /// </summary>
    public static void HandleOnAdLoaded(object sender, EventArgs args)
    {
        if (bannerHomeView != null && bannerInited)
        {
            ShowBanner();
        }
    }

    /// <summary>
    /// AdMob Callback
    /// Called when an ad request failed to load.
    /// </summary>
    public static void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
    }

    /// <summary>
    /// AdMob Callback
    /// Called when a clicked ad has opened a full screen view.
    /// </summary>
    public static void HandleOnAdOpened(object sender, EventArgs args)
    {
        if (bannerHomeView != null && bannerInited)
        {
            HideBanner();
        }
    }

    /// <summary>
    /// AdMob Callback
    /// Called when the user is about to return to the application after clicking an ad.
    /// </summary>
    public static void HandleOnAdClosed(object sender, EventArgs args)
    {
        if (bannerHomeView != null && bannerInited)
        {
            ShowBanner();
        }
    }

    /// <summary>
    /// AdMob Callback
    /// Called when the ad click caused the user to leave the application.
    /// </summary>
    public static void HandleOnAdLeavingApplication(object sender, EventArgs args)
    {
    }

    /// <summary>
    /// Chiede un video con ricompensa
    /// </summary>
    public static void RequestVideoReward()
    {
        if (!videoRewardInited)
        {
            rewardBasedVideo = RewardBasedVideoAd.Instance;

            // The handlers are attached once because the instance is shared; attaching them again
            // would fire every callback several times.
            rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
            rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
            rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
            rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
            rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
            rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
            rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;

            videoRewardInited = true;
        }

            // A load is requested on every call, even when the handlers were already attached.
            RequestRewardBasedVideo();

    }

    //return true se il video è caricato pronto alla visione
    public static bool VideoRewardIsLoaded()
    {
        // Throws if RequestVideoReward has never run, because rewardBasedVideo is still null.
        return rewardBasedVideo.IsLoaded();
    }

    public static void ShowVideoReward()
    {
            // The result flags are cleared before showing so the close handler reports only this
            // viewing.
            videoRewardShownCompleted = false;
            lock (ThreadLock)
            {
                VideoRewardCompleted = false;
                VideoRewardCancelled = false;
            }

            rewardBasedVideo.Show();
    }


    private static void RequestRewardBasedVideo()
    {

        rewardBasedVideo.LoadAd(ADVUtils.AdMobRequest(), ApplicationRepository.GetAdMobVideoRewardId());

        
    }

    /// <summary>
    /// Callback AdMob
    /// Called when an ad request has successfully loaded.
    /// </summary>
    public static void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("ADMOB HandleRewardBasedVideoLoaded event received");
    }

    /// <summary>
    /// Callback AdMob
    /// Called when an ad request failed to load.
    /// </summary>
	public static void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print(
            "ADMOB HandleRewardBasedVideoFailedToLoad event received with message: " + args.Message);
    }

    /// <summary>
    /// Callback AdMob
    /// Called when an ad is shown.
    /// </summary>
	public static void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("ADMOB HandleRewardBasedVideoOpened event received");
    }

    /// <summary>
    /// Callback AdMob
    /// Called when the ad starts to play.
    /// </summary>
	public static void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
        MonoBehaviour.print("ADMOB HandleRewardBasedVideoStarted event received");
    }

    /// <summary>
    /// Callback AdMob
    /// Called when the ad is closed.
    /// </summary>
	public static void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        //Rewarded async
        MonoBehaviour.print("ADMOB HandleRewardBasedVideoClosed event received");

        // Rewarded and closed arrive separately; reaching close without the reward means the user
        // quit early.
        if (videoRewardShownCompleted)
        {
            lock (ThreadLock)
            {
                VideoRewardCompleted = true;
            }

        } else {
            lock (ThreadLock)
            {
                VideoRewardCancelled = true;
            }
        }
        // The next video is preloaded straight away so it is ready for the following request.
        RequestRewardBasedVideo();
    }

    /// <summary>
    /// Callback AdMob
    /// Called when the user should be rewarded for watching a video.
    /// </summary>
	public static void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {

        string type = args.Type;
        double amount = args.Amount;
        MonoBehaviour.print(
            "ADMOB HandleRewardBasedVideoRewarded event received for "
                        + amount.ToString() + " " + type);

        // Only marks completion; the result is published when the video closes.
        videoRewardShownCompleted = true;
    }

    /// <summary>
    /// Callback AdMob
    /// Called when the ad click caused the user to leave the application.
    /// </summary>
	public static void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("ADMOB HandleRewardBasedVideoLeftApplication event received");
    }

    

    /// <summary>
    /// Chiede un interstiziale
    /// </summary>
	public static void RequestInterstitial()
    {
        // The previous ad is destroyed before being replaced so its native resources are released.
        if (interstitial != null)
        {
            interstitial.Destroy();
        }

        interstitial = new InterstitialAd(ApplicationRepository.GetAdMobGameOverInterstitiald());

        // Add Event Handlers
        interstitial.OnAdLoaded += HandleInterstitialLoaded;
        interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
        interstitial.OnAdClosed += HandleInterstitialClosed;

        // Load an interstitial ad

        interstitial.LoadAd(ADVUtils.AdMobRequest());

        UnityEngine.Debug.Log("ADMOB: RequestInterstitial");

    }

    /// <summary>
    /// Mostra l'interstiziale precedentemente preso
    /// </summary>
	public static void ShowInterstitial()
    {
        lock (ThreadLock) {
            // Cleared before Show; HandleInterstitialClosed sets it once the user dismisses the
            // ad.
            InterstitialShown = false;
        }
            
        interstitial.Show();
    }

    public static bool InterstitialIsLoaded()
    {
        return interstitial != null && interstitial.IsLoaded();
    }

    /// <summary>
    /// Callback AdMob
    /// Called when the ad is loaded
    /// </summary>
	public static void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        UnityEngine.Debug.Log("ADMOB: InterstitialLoaded");
    }

    /// <summary>
    /// Callback AdMob
    /// Called when the ad failed to load
    /// </summary>
	public static void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        UnityEngine.Debug.Log("ADMOB: InterstitialFailedToLoad");
    }

    /// <summary>
    /// Callback AdMob
    /// Called when the Interstitial is closed
    /// </summary>
	public static void HandleInterstitialClosed(object sender, EventArgs args)
    {
        UnityEngine.Debug.Log("ADMOB: InterstitialCLosed");

        lock (ThreadLock)
        {
            InterstitialShown = true;
        }
    }
}
