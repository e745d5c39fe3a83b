// Stand-in for the Google Mobile Ads plugin (GoogleMobileAds.Api): no ad network here. A banner is a
// loaded/shown state; an interstitial is loaded as soon as it is asked for and closes right after
// it is shown. Each call writes a line to the log.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public enum AdPosition
	{
		Top,
		Bottom
	}

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize(320, 50);

		public int Width;
		public int Height;

		public AdSize(int width, int height)
		{
			Width = width;
			Height = height;
		}
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	public class BannerView
	{
		public string adUnitId;
		public AdSize size;
		public AdPosition position;
		public bool isLoaded;
		public bool isShown;

		public BannerView(string adUnitId, AdSize size, AdPosition position)
		{
			this.adUnitId = adUnitId;
			this.size = size;
			this.position = position;
		}

		public void LoadAd(AdRequest request)
		{
			isLoaded = true;
			isShown = true;
			Debug.Log("BannerView: loaded " + adUnitId);
		}

		public void Show()
		{
			isShown = true;
			Debug.Log("BannerView: shown");
		}

		public void Hide()
		{
			isShown = false;
			Debug.Log("BannerView: hidden");
		}

		public void Destroy()
		{
			isLoaded = false;
			isShown = false;
			Debug.Log("BannerView: destroyed");
		}
	}

	public class InterstitialAd
	{
		public string adUnitId;
		public event EventHandler<EventArgs> OnAdClosed;
		private bool loaded;

		public InterstitialAd(string adUnitId)
		{
			this.adUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request)
		{
			loaded = true;
			Debug.Log("InterstitialAd: loaded " + adUnitId);
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		// Shows the ad, which closes at once: OnAdClosed runs before Show returns. It must be
		// loaded again before the next show.
		public void Show()
		{
			if (!loaded)
			{
				Debug.Log("InterstitialAd: not loaded");
				return;
			}
			loaded = false;
			Debug.Log("InterstitialAd: shown and closed");
			if (OnAdClosed != null)
			{
				OnAdClosed(this, EventArgs.Empty);
			}
		}

		public void Destroy()
		{
			loaded = false;
			Debug.Log("InterstitialAd: destroyed");
		}
	}
}
