// Stand-in for the AdMob plug-in (Plugin.AdmobController), an ad service: it shows no ad and only
// prints that an interstitial was asked for.
using System;

namespace Plugin {
    public class AdmobController {
        public static AdmobController instance = new AdmobController();

        public void showInterstitial() { Console.WriteLine("[admob] interstitial asked for"); }
        public void showInterstitialWithCount() { Console.WriteLine("[admob] interstitial asked for (counted)"); }
    }
}
