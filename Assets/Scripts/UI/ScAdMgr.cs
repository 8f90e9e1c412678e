/*
 * Shows a rewarded ad from the first network that reports one ready, checked in a fixed order:
 * Unity Ads, AdMob, Vungle, AdColony, then AppLovin. Each network is reached through its own
 * static singleton. If none is ready, a localized "not ready" popup appears instead. When an ad
 * was requested, the NetLoading indicator is shown for a fixed time.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;


public class ScAdMgr : MonoBehaviour
{
    public static ScAdMgr gAdMgr;
    /// <summary>
    /// Seconds NetLoading stays on, counted from the ShowAd call and not from when the ad appears.
    /// </summary>
    private const float _fWaitTime = 5.0f;

    void Start()
    {
        gAdMgr = this;
    }

    /// <summary>
    /// ▶︎準備できている広告ネットワークで報酬型広告を表示します
    /// </summary>
    public void ShowAd()
    {
        // Cleared only in the fallback branch, so the loading indicator starts only when some
        // network was asked to show an ad.
        bool isOK = true;
        if (Advertisement.IsReady("rewardedVideo"))
        {
            ScUnityAdsHelper.gUnityAdsHelper.ShowRewardedAd();
        }
        else if(ScAdMob.gAdMob.GetRewardBasedVideo().IsLoaded())
        {
            ScAdMob.gAdMob.ShowRewardBasedVideo();  
        }
        else if(Vungle.isAdvertAvailable())
        {
            ScVungle.gVungle.ShowAd();
        }
        else if(ScAdColony.gAdColony.GetAd() != null)
        {
            ScAdColony.gAdColony.ShowAd();
        }
        else if(AppLovin.IsIncentInterstitialReady())
        {
            ScAppLovin.gAppLovin.ShowRewardedInterstitial();
        }
        else
        {
            isOK = false;
            ScPopUpMenu.gPopUpMenu.SetMessagePopUp(ScLoadLanguage.gLoadLanguage.getString("tx_WatchAd"),
                ScLoadLanguage.gLoadLanguage.getString("tx_NotReadyAd"), (int)POPUP_STATE.CLOSE);
        }
        
        if (isOK)
        {
            StartCoroutine(SetLoadingUI());
        }
    }

    IEnumerator SetLoadingUI()
    {
        ScPopUpMenu.gPopUpMenu.NetLoading.SetActive(true);
        // With _fWaitTime at 5.0, the indicator is hidden five seconds after ShowAd, whether or
        // not the ad is still playing.
        yield return new WaitForSeconds(_fWaitTime);
        ScPopUpMenu.gPopUpMenu.NetLoading.SetActive(false);

    }
    
}
