// Stand-in for the app store's in-app purchasing (a billing service that cannot be had here).
// Every purchase is answered unpaid (PaymentDeclined). Only a test may set AnswersPaid, to have
// purchases answered paid with a receipt that no server accepts.
namespace UnityEngine.Purchasing
{
	public enum PurchaseFailureReason { PaymentDeclined }

	public enum PurchaseProcessingResult { Complete }

	public class Product
	{
		public string id { get; internal set; }
		public string receipt { get; internal set; }
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; internal set; }
	}

	public interface IStoreListener
	{
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
	}

	public interface IStoreController
	{
		void InitiatePurchase(string productId);
	}

	public static class UnityPurchasing
	{
		/// <summary>False: every purchase is unpaid. Set by tests only.</summary>
		public static bool AnswersPaid { get; set; }

		public static IStoreController Initialize(IStoreListener listener) { return new StoreController(listener); }

		private class StoreController : IStoreController
		{
			private readonly IStoreListener listener;

			public StoreController(IStoreListener listener) { this.listener = listener; }

			public void InitiatePurchase(string productId)
			{
				Product product = new Product { id = productId };
				if (!AnswersPaid)
				{
					listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
					return;
				}
				product.receipt = "stand-in receipt for " + productId;
				listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
			}
		}
	}
}
