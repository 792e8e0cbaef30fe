// Stand-in for the ConsoliAds ad SDK, which cannot be had here: it shows no ad, and each call
// prints one line naming the call and its number.
using System;

public class ConsoliAds
{
    public static readonly ConsoliAds Instance = new ConsoliAds();
    // Placeholder store addresses; the game only opens them.
    public string rateUsURL = "https://example.com/store/rate-us";
    public string moreFunURL = "https://example.com/store/more-fun";

    public void ShowBanner(int index)
    {
        Console.WriteLine("ConsoliAds ShowBanner " + index);
    }
    public void HideBanner()
    {
        Console.WriteLine("ConsoliAds HideBanner");
    }
    public void ShowInterstitial(int index)
    {
        Console.WriteLine("ConsoliAds ShowInterstitial " + index);
    }
    public string RateUsURL()
    {
        return rateUsURL;
    }
    public string MoreFunURL()
    {
        return moreFunURL;
    }
}
