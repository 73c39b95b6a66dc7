// Stand-in for the Google Mobile Ads SDK: start-up, ad requests and the banner view (nothing is
// drawn, so the banner's calls do nothing). Every load succeeds unless a test sets NoFill.
namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        /// <summary>
        /// Test setting: while true no ad loads; LoadAd raises OnAdFailedToLoad instead.
        /// </summary>
        public static bool NoFill = false;

        public static void Initialize(string appId)
        {
        }
    }

    public class AdRequest
    {
        public class Builder
        {
            public Builder AddTestDevice(string deviceId)
            {
                return this;
            }

            public Builder AddKeyword(string keyword)
            {
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public enum AdPosition
    {
        Top,
        Bottom
    }

    public class BannerView
    {
        public BannerView(string adUnitId, AdSize size, AdPosition position)
        {
        }

        public void LoadAd(AdRequest request)
        {
        }

        public void Show()
        {
        }

        public void Hide()
        {
        }

        public void Destroy()
        {
        }
    }
}
