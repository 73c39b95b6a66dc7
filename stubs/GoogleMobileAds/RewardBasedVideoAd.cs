// Stand-in for the Google Mobile Ads SDK: the shared rewarded video. A load succeeds at once and
// raises OnAdLoaded (or OnAdFailedToLoad while MobileAds.NoFill); Show raises opening, started,
// rewarded and closed, or closes without the reward while ClosesEarly is set.
using System;

namespace GoogleMobileAds.Api
{
    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    public class RewardBasedVideoAd : FullScreenAd
    {
        /// <summary>
        /// Test setting: while true the viewer closes the video before the reward.
        /// </summary>
        public static bool ClosesEarly = false;

        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();

        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        private RewardBasedVideoAd()
        {
        }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            Load();
        }

        public void Show()
        {
            if (!loaded)
            {
                return;
            }
            // Used up before the events, so the close handler may load the next one.
            loaded = false;
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            if (!ClosesEarly)
            {
                OnAdRewarded?.Invoke(this, new Reward { Type = "reward", Amount = 1 });
            }
            Close();
        }
    }
}
