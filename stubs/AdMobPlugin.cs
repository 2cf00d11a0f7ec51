// Stand-in for the AdMob ad plug-in: no ad network, it only says a banner is asked for.
public static class AdMobPlugin {
	public static void ShowBannerView () { System.Console.WriteLine("Ad banner asked for"); }
}
