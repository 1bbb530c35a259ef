// Stand-in for the AdMob (GoogleMobileAds.Api) and EasyMobile ad plugins: prints what it is asked to show; a loaded ad is watched to the end.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public const string TestDeviceSimulator = "SIMULATOR";

        public class Builder
        {
            /// <summary>
            /// The device id is ignored and Build returns an empty request, unlike the SDK builder,
            /// which records test devices on the request.
            /// </summary>
            public Builder AddTestDevice(string deviceId) { return this; }
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class Reward : EventArgs
    {
    }

    // Loads like an SDK: an ad asked for in one frame is ready from the next frame on.
    internal class AdSlot
    {
        readonly string what;
        bool requested;
        int loadFrame;

        internal AdSlot(string what) { this.what = what; }

        internal void Load(string adUnitId)
        {
            Console.WriteLine("ad: load " + what + " " + adUnitId);
            requested = true;
            loadFrame = Time.frameCount;
        }

        internal bool IsLoaded() { return requested && Time.frameCount != loadFrame; }

        internal bool TakeShown()
        {
            if (!IsLoaded())
            {
                Console.WriteLine("ad: " + what + " not loaded");
                return false;
            }
            requested = false;
            Console.WriteLine("ad: " + what + " shown");
            return true;
        }

        // Handlers of objects no longer in the scene (e.g. dropped by Engine.Reset) stay silent: the SDK outlives a test's scenes.
        internal static bool Alive(Delegate handler)
        {
            var target = handler.Target as UnityEngine.Object;
            return ReferenceEquals(target, null) || Array.IndexOf(UnityEngine.Object.FindObjectsOfType<UnityEngine.Object>(true), target) >= 0;
        }

        internal static void Raise<T>(EventHandler<T> handlers, object sender, T args)
        {
            if (handlers == null) return;
            foreach (EventHandler<T> h in handlers.GetInvocationList())
                if (Alive(h)) h(sender, args);
        }
    }

    public class RewardBasedVideoAd
    {
        readonly AdSlot slot = new AdSlot("rewarded video");
        static RewardBasedVideoAd instance;
        public static RewardBasedVideoAd Instance { get { return instance ?? (instance = new RewardBasedVideoAd()); } }

        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;

        public void LoadAd(AdRequest request, string adUnitId) { slot.Load(adUnitId); }
        public bool IsLoaded() { return slot.IsLoaded(); }

        public void Show()
        {
            if (!slot.TakeShown()) return;
            AdSlot.Raise(OnAdRewarded, this, new Reward());
            AdSlot.Raise(OnAdClosed, this, EventArgs.Empty);
        }
    }

    public class InterstitialAd
    {
        readonly AdSlot slot = new AdSlot("interstitial");
        readonly string adUnitId;
        bool destroyed;
        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

        // A destroyed ad, as in the SDK, loads nothing again.
        public void LoadAd(AdRequest request) { if (!destroyed) slot.Load(adUnitId); }
        public bool IsLoaded() { return slot.IsLoaded(); }

        public void Show()
        {
            if (slot.TakeShown()) AdSlot.Raise(OnAdClosed, this, EventArgs.Empty);
        }

        public void Destroy() { destroyed = true; Console.WriteLine("ad: interstitial destroyed"); }
    }
}

namespace EasyMobile
{
    public enum AdNetwork { AdMob }
    public enum InterstitialAdNetwork { AdMob }
    public enum ConsentStatus { Unknown, Granted, Revoked }
    public enum BannerAdPosition { Bottom }

    public class BannerAdSize
    {
        public static readonly BannerAdSize Banner = new BannerAdSize();
        public override string ToString() { return "Banner"; }
    }

    public class AdLocation
    {
        public static readonly AdLocation Default = new AdLocation();
    }

    public static class RuntimeManager
    {
        static bool initialized;
        public static bool IsInitialized() { return initialized; }
        public static void Init() { initialized = true; }
    }

    public static class Advertising
    {
        static readonly Dictionary<AdNetwork, ConsentStatus> consent = new Dictionary<AdNetwork, ConsentStatus>();

        public static event Action<InterstitialAdNetwork, AdLocation> InterstitialAdCompleted;

        public static void GrantDataPrivacyConsent(AdNetwork network) { consent[network] = ConsentStatus.Granted; }
        public static void RevokeDataPrivacyConsent(AdNetwork network) { consent[network] = ConsentStatus.Revoked; }

        public static ConsentStatus GetDataPrivacyConsent(AdNetwork network)
        {
            ConsentStatus status;
            return consent.TryGetValue(network, out status) ? status : ConsentStatus.Unknown;
        }

        public static void ShowBannerAd(BannerAdPosition position, BannerAdSize size)
        {
            Console.WriteLine("ad: banner shown " + position + " " + size);
        }

        public static void DestroyBannerAd() { Console.WriteLine("ad: banner destroyed"); }

        // The plugin preloads its interstitial once initialized.
        public static bool IsInterstitialAdReady() { return RuntimeManager.IsInitialized(); }

        /// <summary>
        /// Shows at once, without checking IsInterstitialAdReady, and raises
        /// InterstitialAdCompleted synchronously. The plugin raises that event only after the user
        /// closes the ad.
        /// </summary>
        public static void ShowInterstitialAd()
        {
            Console.WriteLine("ad: interstitial shown");
            if (InterstitialAdCompleted == null) return;
            foreach (Action<InterstitialAdNetwork, AdLocation> h in InterstitialAdCompleted.GetInvocationList())
                if (GoogleMobileAds.Api.AdSlot.Alive(h)) h(InterstitialAdNetwork.AdMob, AdLocation.Default);
        }
    }
}
