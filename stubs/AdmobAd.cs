// Stand-in for the ad plug-in's AdmobAd: it shows no ad and only counts what it was asked.
public class AdmobAd
{
    static readonly AdmobAd instance = new AdmobAd();
    public int loads, shows;

    public static AdmobAd Instance() { return instance; }
    public void LoadInterstitialAd(bool isTest) { loads++; }
    public void ShowInterstitialAd() { shows++; }
}
