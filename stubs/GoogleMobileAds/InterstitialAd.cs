// Stand-in for the Google Mobile Ads SDK: the full-screen ads. A load succeeds at once and raises
// OnAdLoaded (or OnAdFailedToLoad while MobileAds.NoFill); an interstitial's Show raises OnAdClosed.
using System;

namespace GoogleMobileAds.Api
{
    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public abstract class FullScreenAd
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdClosed;

        protected bool loaded;

        protected void Load()
        {
            loaded = !MobileAds.NoFill;
            if (loaded)
            {
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            }
            else
            {
                OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill" });
            }
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        protected void Close()
        {
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class InterstitialAd : FullScreenAd
    {
        private bool destroyed;

        public InterstitialAd(string adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
            if (!destroyed)
            {
                Load();
            }
        }

        public void Show()
        {
            if (!loaded || destroyed)
            {
                return;
            }
            // Used up before the event, so a handler may load the next one.
            loaded = false;
            Close();
        }

        public void Destroy()
        {
            loaded = false;
            destroyed = true;
        }
    }
}
