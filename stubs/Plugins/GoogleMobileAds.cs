// Stand-in for the Google Mobile Ads plug-in: no ad network. LoadAd reports AdLoaded, IsLoaded is
// true after it, Show reports opened and closed and spends the ad; each call prints what it was asked.
using System;

namespace GoogleMobileAds.Api
{
    public enum AdSize { SmartBanner }
    public enum AdPosition { Bottom }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public abstract class Ad
    {
        public static int shown;
        protected readonly string adUnitId;
        bool loaded;

        protected Ad(string adUnitId) { this.adUnitId = adUnitId; }

        public event EventHandler<EventArgs> AdLoaded, AdOpened, AdClosing, AdClosed, AdLeftApplication;
        public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;

        /// <summary>
        /// In this stub an ad loads at once on the calling thread, and AdFailedToLoad is never
        /// raised. The real plug-in loads over the network, reports later and can fail.
        /// </summary>
        public void LoadAd(AdRequest request)
        {
            Console.WriteLine("[ads] load " + adUnitId);
            loaded = true;
            AdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded() { return loaded; }

        public void Show()
        {
            Console.WriteLine("[ads] show " + adUnitId);
            shown++;
            loaded = false;
            AdOpened?.Invoke(this, EventArgs.Empty);
            AdClosing?.Invoke(this, EventArgs.Empty);
            AdClosed?.Invoke(this, EventArgs.Empty);
        }

        public void Hide() { Console.WriteLine("[ads] hide " + adUnitId); }
        public void Destroy() { loaded = false; }
    }

    public class BannerView : Ad
    {
        public BannerView(string adUnitId, AdSize size, AdPosition position) : base(adUnitId) { }
    }

    public class InterstitialAd : Ad
    {
        public InterstitialAd(string adUnitId) : base(adUnitId) { }
    }
}
