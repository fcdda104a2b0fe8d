// Stand-in for Google's mobile ads plugin and its ad network, not the plugin: it shows no video and
// reports each video that it is asked to show as watched to the end.
using System;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
    }

    public class AdRequest
    {
    }

    public class RewardBasedVideoAd
    {
        public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd();
        public event EventHandler<EventArgs> OnAdRewarded;

        public void Show()
        {
            Console.WriteLine("video shown");
            OnAdRewarded?.Invoke(this, EventArgs.Empty);
        }
    }
}
