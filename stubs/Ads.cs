// Stand-in for the ad services, Unity Ads (GsMain.MyUnityADS) and AdMob (AdmobInfo's flags),
// which are not rebuilt: no ad is really shown. Unity Ads has an interstitial and a rewarded video
// ready at all times; an interstitial closes at once and pays nothing; a rewarded video runs to
// its end at once and, as Unity Ads does at a finished video, sets UnityAdsInfo.Ads_Flow to
// "ShowAds_OK". AdMob has nothing loaded.
public class UnityADS {
	/// <summary>How many interstitials were shown.</summary>
	public int Shown;

	public virtual bool IsReady(){
		return true;
	}

	public virtual bool IsReadyShow(){
		return true;
	}

	public virtual void ShowAd(){
		Shown++;
	}

	public virtual void ShowRewardedAd(){
		UnityAdsInfo.Ads_Flow="ShowAds_OK";
	}
}

public class UnityAdsInfo {
	static public string Ads_Flow="";
}

public class AdmobInfo {
	static public string IsAdInterstitial="";
	static public string IsVideoLoaded="";
	static public string IsVideoShowed="";
}
