// Stand-in for the ad service plugin (not served, and no ad service is reached here): the banner
// is an empty view and an interstitial never loads, so no ad is ever shown.
using System;
using Xamarin.Forms;

namespace MarcTron.Plugin.Controls
{
    public class MTAdView : View
    {
        public static readonly BindableProperty AdsIdProperty =
            BindableProperty.Create(nameof(AdsId), typeof(string), typeof(MTAdView));

        public string AdsId
        {
            get { return (string)GetValue(AdsIdProperty); }
            set { SetValue(AdsIdProperty, value); }
        }
    }
}

namespace MarcTron.Plugin
{
    public class CrossMTAdmob
    {
        public static CrossMTAdmob Current { get; } = new CrossMTAdmob();

#pragma warning disable CS0067 // no interstitial ever loads, nor fails to load
        public event EventHandler OnInterstitialLoaded;

        public event EventHandler OnInterstitialFailedToLoad;
#pragma warning restore CS0067

        public void LoadInterstitial(string adUnitId)
        {
        }

        public void ShowInterstitial()
        {
        }
    }
}
