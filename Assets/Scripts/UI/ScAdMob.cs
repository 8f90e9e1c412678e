using UnityEngine;
using System;
using GoogleMobileAds.Api;



public class ScAdMob : MonoBehaviour
{
    public static ScAdMob gAdMob;


    // AdMobUnitId
    private const string AN_BANNER_AD_UNIT_ID = "YOUR_ADMOB_BANNER_AD_UNIT_ID";
    private const string AN_REWARD_BASED_VIDEO_AD_UNIT_ID = "YOUR_ADMOB_REWARDED_VIDEO_AD_UNIT_ID";

    private const string TEST_DEVICE_Z3 = "YOUR_TEST_DEVICE_ID";


    // バナー広告
    private BannerView bannerView;

    // インタースティシャル広告
    private InterstitialAd interstitial;

    // 報酬型広告
    private RewardBasedVideoAd rewardBasedVideo;

    // 表示判定
    private bool isBannerViewOn;

    // リワード系
    private  bool rewardBasedEventHandlersSet;


    void Start()
    {
        gAdMob = this;

        RequestBanner();
        RequestRewardBasedVideo();
    }

    /// <summary>
    /// バナー広告の読み込み
    /// </summary>
    private void RequestBanner()
    {
        // ユニットIDを代入
#if UNITY_ANDROID
        string adUnitId = AN_BANNER_AD_UNIT_ID;
#elif UNITY_IPHONE
        string adUnitId = "";
#else
        string adUnitId = "unexpected_platform";
#endif
        bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);

		// Create an empty ad request.
        AdRequest request = new AdRequest.Builder()
            .Build();

        // Load the banner with the request.
        bannerView.LoadAd(request);
        bannerView.Hide();
        isBannerViewOn = false;
    }

    public void HandleOnAdLoaded(object sender, System.EventArgs args)
    {
        print("OnAdLoaded event received.");

    }
    /// <summary>
    /// 読み込みに失敗した時
    /// </summary>
    public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("Interstitial Failed to load: " + args.Message);


    }

    /// <summary>
    /// バナーの表示切替
    /// </summary>
    /// <param name="b">真偽値</param>
    public void SetBannerViewActive(bool b)
    {
		bool isTrue = true;

        if (bannerView == null)
        {
            return;
        }

        if (ScUserData.gUserData.nTutorial < 3)
        {
            return;
        }
        if (!b)
        {
            bannerView.Hide();
            
        }
        else if (b == isTrue)
        {
            bannerView.Show();
        }
        isBannerViewOn = b;
    }

    // 動画広告のリクエスト
    private void RequestRewardBasedVideo()
    {
        // ユニットIDを代入
#if UNITY_ANDROID
        string adUnitId = AN_REWARD_BASED_VIDEO_AD_UNIT_ID;
#elif UNITY_IPHONE
        string adUnitId = "";
#else
        string adUnitId = "unexpected_platform";
#endif

        rewardBasedVideo = RewardBasedVideoAd.Instance;

        if (!rewardBasedEventHandlersSet)
        {
            rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
            rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
            rewardBasedEventHandlersSet = true;
        }

        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the rewarded video ad with the request.
        rewardBasedVideo.LoadAd(request, adUnitId);
    }


    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        string type = args.Type;
        double amount = args.Amount;

        MonoBehaviour.print(
            "User rewarded with: " + amount.ToString() + " " + type);

        ScShopMenu.gShopMenu.ResultWatchAd();

        
    }

    /// <summary>
    /// 報酬型動画の表示
    /// </summary>
    public void ShowRewardBasedVideo()
    {
        rewardBasedVideo.Show();
    }

    // 動画を閉じたら次の動画を読み込む
    private void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        RequestRewardBasedVideo();
    }

    
    /// <summary>
    /// バナー広告が表示されているかの判定
    /// </summary>
    public bool GetIsBannerViewOn()
    {
        return isBannerViewOn;
    }

    /// <summary>
    /// 報酬型動画広告の取得
    /// </summary>
    public RewardBasedVideoAd GetRewardBasedVideo()
    {
        Debug.Log(rewardBasedVideo);
        return rewardBasedVideo;
    }
}
