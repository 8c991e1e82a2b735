// Stand-in for the ad banner plug-in: it prints what the banner would do and talks to no network.
using UnityEngine;

public class AdMobBanner : MonoBehaviour
{
	public void ShowAd() { Engine.Out.WriteLine("ad banner shown"); }

	public void HideBanner() { Engine.Out.WriteLine("ad banner hidden"); }
}
