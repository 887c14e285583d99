// Stand-in for the game's ad networks (AdsManager): not rebuilt. Each call prints the ad it would show;
// no rewarded video is available, so nothing is granted.
using UnityEngine;

public class AdsManager
{
    public static readonly AdsManager Instance = new AdsManager();

    static void Show(string ad) { Debug.Log("Ads: " + ad); }

    public void ShowBannerAtTop() { Show("banner at top"); }
    public void HideBanner() { Show("hide banner"); }
    public void ShownativeaddLargeTopRight() { Show("native ad, large, top right"); }
    public void DestroyNativeLargeTopRight() { Show("remove native ad"); }
    public void ShowInterstitial() { Show("interstitial"); }
    public void showHeyzappUnity() { Show("Heyzap and Unity interstitial"); }
    public void ShowUnityAddAndHeyzapp() { Show("Unity and Heyzap interstitial"); }
    public void showUnityApplovinHeyzap() { Show("Unity, AppLovin and Heyzap interstitial"); }
    public void Rewardedvideo(string type) { Show("no rewarded video available for " + type + ", nothing granted"); }
}
