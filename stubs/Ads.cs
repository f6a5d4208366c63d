// Stand-in for the ad services (AdManager, BTAds, Google Mobile Ads): there is no ad network here. No startup
// video is ever to be shown, and the banner calls only print what they did.
using System;

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Bottom }
}

public class AdManager
{
    private static readonly AdManager instance = new AdManager();
    public static AdManager Instance { get { return instance; } }

    public bool IsBannerShown { get; private set; }

    public BTAds GetBTAds()
    {
        Console.WriteLine("Ads: startup video asked for");
        return new BTAds();
    }

    public void ShowAdmobBanner(GoogleMobileAds.Api.AdPosition position)
    {
        IsBannerShown = true;
        Console.WriteLine("Ads: banner shown at " + position);
    }

    public void CloseAdmobBanner(bool destroy)
    {
        IsBannerShown = false;
        Console.WriteLine("Ads: banner closed");
    }
}

public class BTAds
{
    public bool ShowStartupVideoAd(out BTAdsVideoAd videoAd)
    {
        videoAd = null;
        return false;
    }
}

public class BTAdsVideoAd
{
    public event EventHandler<BTAdsEventArgs> OnBTAdsEvent;
}

public class BTAdsEventArgs : EventArgs
{
    public enum EventType { OnCloseAd }
    public EventType AdsEventType;
}
