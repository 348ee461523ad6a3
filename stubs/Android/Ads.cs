// Stand-in for the Google Mobile Ads SDK, which can't be had here: an ad loads at once; a shown ad
// is printed, watched to its end (rewarded where a handler is set) and closed.
using Android.Content;
using Android.Gms.Ads.Reward;
using Android.Views;

namespace Java.Lang
{
	public class Object { }
}

namespace Android.Gms.Ads.Reward
{
	public class RewardedEventArgs : EventArgs { }

	public class RewardedVideoAdFailedToLoadEventArgs : EventArgs { }
}

namespace Android.Gms.Ads
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build () => new AdRequest ();
		}
	}

	public class AdView : View
	{
		public void LoadAd (AdRequest request) { }
	}

	public class AdListener : Java.Lang.Object
	{
		public virtual void OnAdLoaded () { }
		public virtual void OnAdClosed () { }
		public virtual void OnAdOpened () { }
	}

	public class InterstitialAd
	{
		public string AdUnitId { get; set; }
		public AdListener AdListener { get; set; }
		public bool IsLoaded { get; private set; }
		public event EventHandler<RewardedEventArgs> Rewarded;
		public event EventHandler RewardedVideoAdLoaded;
		public event EventHandler<RewardedVideoAdFailedToLoadEventArgs> RewardedVideoAdFailedToLoad;
		public event EventHandler RewardedVideoAdClosed;

		public InterstitialAd (Context context) { }

		public void LoadAd (AdRequest request)
		{
			IsLoaded = true;
			AdListener?.OnAdLoaded ();
			RewardedVideoAdLoaded?.Invoke (this, EventArgs.Empty);
		}

		public void Show ()
		{
			Console.WriteLine ("ad: " + AdUnitId);
			IsLoaded = false;
			AdListener?.OnAdOpened ();
			Rewarded?.Invoke (this, new RewardedEventArgs ());
			AdListener?.OnAdClosed ();
			RewardedVideoAdClosed?.Invoke (this, EventArgs.Empty);
		}
	}
}
