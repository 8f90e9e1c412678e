// Stands in for Unity IAP (UnityEngine.Purchasing), only what ScIAPManager calls. No store is reached: every purchase
// answers unpaid, so the store's own failure (PaymentDeclined) reaches OnPurchaseFailed. Only a test's own call to
// UnityPurchasing.SetTestPaid(true) makes purchases succeed, with a made-up order.
using System;

namespace UnityEngine.Purchasing
{
	public enum PurchaseFailureReason { PaymentDeclined }

	public enum PurchaseProcessingResult { Complete }

	// the bought product with its receipt's fields
	public class Product
	{
		public string id;
		public string transactionID;
		public double purchaseTime;
		public string purchaseToken;
	}

	public interface IStoreListener
	{
		PurchaseProcessingResult ProcessPurchase(Product product);
		void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
	}

	public static class UnityPurchasing
	{
		static IStoreListener s_Listener;
		static bool s_IsTestPaid;
		static int s_Orders;

		// for tests only: purchases are paid from now on
		public static void SetTestPaid(bool isPaid) { s_IsTestPaid = isPaid; }

		public static void Initialize(IStoreListener listener) { s_Listener = listener; }

		public static void InitiatePurchase(string productId)
		{
			Product p = new Product { id = productId };
			if (!s_IsTestPaid)
			{
				s_Listener.OnPurchaseFailed(p, PurchaseFailureReason.PaymentDeclined);
				return;
			}
			s_Orders++;
			p.transactionID = "GPA.TEST-" + s_Orders;
			p.purchaseTime = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
			p.purchaseToken = "testtoken" + s_Orders;
			s_Listener.ProcessPurchase(p);
		}
	}
}
