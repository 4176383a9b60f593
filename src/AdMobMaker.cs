/*
 * Shows one bottom-anchored AdMob banner at a time, switching between a main ad unit and a
 * hero-select ad unit. Each show call destroys the previous banner, then creates a new one and
 * loads it with a fresh request.
 */
using UnityEngine;

public class AdMobMaker : MonoBehaviour {
	private GoogleMobileAds.Api.BannerView banner;
	private GoogleMobileAds.Api.AdRequest request;
	
	public string iOSMainID;
	public string iOSSelectID;
	
	public string androidMainID;
	public string androidSelectID;
	
	private string currentMainID;
	private string currentSelectID;
	private bool adDisabled;
	
	void Awake()
	{
		// Ads start off and the Android unit IDs are selected. While adDisabled is true, both
		// public show methods return before touching any banner.
		this.adDisabled = true;
		this.currentMainID = this.androidMainID;
		this.currentSelectID = this.androidSelectID;
	}
	
	public void setMainBannerVisible(bool _value)
	{
		if(this.adDisabled)
			return;
		
		// Destroying first keeps a single BannerView alive.
		if(banner != null) {
			this.banner.Destroy();
			banner = null;
		}
		this.banner = new GoogleMobileAds.Api.BannerView(currentMainID, GoogleMobileAds.Api.AdSize.Banner, GoogleMobileAds.Api.AdPosition.Bottom);
		this.request = makeRequest();
		this.banner.LoadAd(request);
	}

	public void setHeroSelectBannerVisible(bool _value)
	{
		if(this.adDisabled)
			return;
		
		if(banner != null) {
			this.banner.Destroy();
			banner = null;
		}
		this.banner = new GoogleMobileAds.Api.BannerView(currentSelectID, GoogleMobileAds.Api.AdSize.Banner, GoogleMobileAds.Api.AdPosition.Bottom);
		this.request = makeRequest();
		this.banner.LoadAd(request);
	}
	
	private void loadAd()
	{
		if(banner != null && request != null)
			this.banner.LoadAd(request);
		else
			UnityEngine.Debug.LogWarning("ASDFASDFASDFASDFASDF");
	}
	
	private GoogleMobileAds.Api.AdRequest makeRequest()
	{
		return new GoogleMobileAds.Api.AdRequest.Builder().Build();
	}
	
}
