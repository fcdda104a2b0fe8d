using System;
using GoogleMobileAds.Api;
using UnityEngine;

/// <summary>
/// Single scene instance that shows rewarded videos through the ad service and tells listeners when
/// one has been watched.
/// </summary>
public class AdMob : MonoBehaviour
{
    public static AdMob Instance;
    public delegate void RewardedVideoShownEvent();
    public static event RewardedVideoShownEvent OnRewardedVideoShown;

    public bool useRewardBasedVideo;

    void Awake()
    {
        Instance = this;
    }

    void OnEnable()
    {
        RewardBasedVideoAd.Instance.OnAdRewarded += HandleRewardBasedVideoRewarded;
    }

    void OnDisable()
    {
        RewardBasedVideoAd.Instance.OnAdRewarded -= HandleRewardBasedVideoRewarded;
    }

    public void ShowVideoBanner()
    {
        RewardBasedVideoAd.Instance.Show();
    }

    void HandleRewardBasedVideoRewarded(object sender, EventArgs args)
    {
        if (OnRewardedVideoShown != null)
        {
            OnRewardedVideoShown();
        }
    }
}
