using UnityEngine;
using UnityEngine.Purchasing;

// 인앱 결제 (Unity IAP)
public class ScIAPManager : MonoBehaviour, IStoreListener
{
	public static ScIAPManager gIAPMAnager;

	void Awake()
	{
		gIAPMAnager = this;

		UnityPurchasing.Initialize(this);
	}

	// 상품 구매 (shard00~06, package01~06)
	public void BuyProductID(string productId)
	{
		UnityPurchasing.InitiatePurchase(productId);
	}

	// 결제 완료: 영수증을 서버로 보낸다
	public PurchaseProcessingResult ProcessPurchase(Product product)
	{
		ScShopMenu.gShopMenu.ResultCashBuy(product.transactionID, product.id, product.purchaseTime, product.purchaseToken);

		// Complete tells Unity IAP the purchase is done once the receipt is handed on, so it is
		// not delivered again.
		return PurchaseProcessingResult.Complete;
	}

	// 결제 실패 (스토어가 알려 준다)
	public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
	{
		Debug.Log("OnPurchaseFailed: " + product.id + " " + reason);
	}
}
