// Stand-in for the AdMob ad plug-in, not the plug-in: no ad network; it readies one interstitial
// and shows a ready one once.
using System;

public class AdmobAd {
	static AdmobAd instance;
	bool ready;

	public static AdmobAd Instance() {
		if(instance == null) instance = new AdmobAd();
		return instance;
	}

	/// <summary>The flag is the plug-in's own option; the stand-in does not read it.</summary>
	public void LoadInterstitialAd(bool flag) {
		ready = true;
		Console.WriteLine("ad: interstitial loaded");
	}

	public void ShowInterstitialAd() {
		if(!ready) return;
		ready = false;
		Console.WriteLine("ad: interstitial shown");
	}
}
