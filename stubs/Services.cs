// Stand-ins for the ad SDKs (GoogleMobileAds, ChartboostSDK) and the analytics SDK (FlurryAgent):
// each call prints one line saying what was asked, nothing more. No network.
using System;

namespace GoogleMobileAds.Api {
	public enum AdPosition { Bottom }

	public class AdSize {
		/// <summary>
		/// Banner carries no width or height in this stub, unlike the Google Mobile Ads SDK, where
		/// it is 320 by 50.
		/// </summary>
		public static readonly AdSize Banner = new AdSize();
	}

	public class AdRequest {
		public class Builder {
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class BannerView {
		string mId;

		public BannerView(string _id, AdSize _size, AdPosition _position) {
			mId = _id;
			Console.WriteLine("Ads: banner " + _id + " at " + _position);
		}

		public void LoadAd(AdRequest _request) { Console.WriteLine("Ads: load banner " + mId); }
		public void Destroy() { Console.WriteLine("Ads: destroy banner " + mId); }
	}
}

namespace ChartboostSDK {
	public enum CBLocation { Default }

	public static class Chartboost {
		public static void showInterstitial(CBLocation _location) { Console.WriteLine("Chartboost: interstitial at " + _location); }
	}
}

public class FlurryAgent {
	public static readonly FlurryAgent Instance = new FlurryAgent();

	public void onStartSession(string _apiKey) { Console.WriteLine("Flurry: start session " + _apiKey); }
	public void logEvent(string _event) { Console.WriteLine("Flurry: event " + _event); }
	public void onEndSession() { Console.WriteLine("Flurry: end session"); }
}
