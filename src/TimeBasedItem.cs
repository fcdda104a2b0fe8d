using UnityEngine;

/// <summary>
/// Coins for a rewarded video: RewardedVideoController.SetTimeBasedItem subscribes it to
/// AdMob.OnRewardedVideoShown.
/// </summary>
public class TimeBasedItem : MonoBehaviour
{
    public void OnVideoShown()
    {
        RewardedVideoController.Instance.VideoReward();
        // Leaves the event after paying, so a second press of the reward button doesn't pay twice.
        AdMob.OnRewardedVideoShown -= OnVideoShown;
    }
}
