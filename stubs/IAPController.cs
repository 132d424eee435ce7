// Stand-in for the billing service (IAPGame.IAPController), a store: it answers unpaid, so no
// purchase is granted and nothing is restored.
using System;

namespace IAPGame {
    public class IAPController {
        public static IAPController Instance = new IAPController();

        public void BuyProductID(string productId) { Console.WriteLine("[billing] purchase of " + productId + " refused: unpaid"); }
        public void RestorePurchases() { Console.WriteLine("[billing] nothing restored"); }
    }
}
