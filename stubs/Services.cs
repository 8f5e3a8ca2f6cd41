// Stand-ins for outside services that can't be had here: Firebase (analytics and dynamic links),
// Unity IAP (a store that reads its catalog from the game's Resources and answers every purchase
// unpaid) and Unity Ads (a rewarded advert that answers at once). Not the vendors' code.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Firebase
{
	public enum DependencyStatus { Available, UnavailableOther }

	public class FirebaseApp
	{
		public static Task<DependencyStatus> CheckAndFixDependenciesAsync() { return Task.FromResult(DependencyStatus.Available); }
	}
}

namespace Firebase.Analytics
{
	// Records what it is given
	public static class FirebaseAnalytics
	{
		public static bool collectionEnabled { get; private set; }
		public static string userId { get; private set; }
		public static readonly Dictionary<string, string> userProperties = new Dictionary<string, string>();
		public static readonly List<string> events = new List<string>();

		public static void SetAnalyticsCollectionEnabled(bool _enabled) { collectionEnabled = _enabled; }
		public static void SetUserId(string _userId) { userId = _userId; }
		public static void SetUserProperty(string _name, string _property) { userProperties[_name] = _property; }
		public static void LogEvent(string _name, string _parameterName, string _parameterValue)
		{
			events.Add(string.Format("{0} {1}={2}", _name, _parameterName, _parameterValue));
		}
	}
}

namespace Firebase.DynamicLinks
{
	public class ReceivedDynamicLink
	{
		public Uri Url { get; internal set; }
	}

	public class ReceivedDynamicLinkEventArgs : EventArgs
	{
		public ReceivedDynamicLink ReceivedDynamicLink { get; internal set; }
	}

	public static class DynamicLinks
	{
		public static event EventHandler<ReceivedDynamicLinkEventArgs> DynamicLinkReceived;

		// The host hands the app a link, as the device does when one is opened
		public static void Receive(string _url)
		{
			DynamicLinkReceived?.Invoke(null, new ReceivedDynamicLinkEventArgs { ReceivedDynamicLink = new ReceivedDynamicLink { Url = new Uri(_url) } });
		}
	}
}

namespace UnityEngine.Purchasing
{
	public enum PurchaseFailureReason { PurchasingUnavailable, ProductUnavailable, PaymentDeclined, UserCancelled, Unknown }

	public class ProductMetadata
	{
		public string localizedTitle { get; internal set; }
		public string localizedPriceString { get; internal set; }
	}

	public class ProductDefinition
	{
		public string id { get; internal set; }
	}

	public class Product
	{
		public ProductDefinition definition { get; internal set; }
		public ProductMetadata metadata { get; internal set; }
	}

	// Connected once Initialize has read the store catalog (Resources/IAPProductCatalog.txt, a line
	// "id|localized title|localized price" each)
	public class CodelessIAPStoreListener
	{
		static CodelessIAPStoreListener instance;
		readonly Dictionary<string, Product> products = new Dictionary<string, Product>();

		public static CodelessIAPStoreListener Instance { get { return instance ?? (instance = new CodelessIAPStoreListener()); } }
		public bool StoreIsConnected { get; private set; }

		public static void Initialize()
		{
			TextAsset lCatalog = Resources.Load<TextAsset>("IAPProductCatalog");
			if (lCatalog == null) return;
			foreach (string lLine in lCatalog.text.Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
			{
				string[] lParts = lLine.Split('|');
				Instance.products[lParts[0]] = new Product { definition = new ProductDefinition { id = lParts[0] }, metadata = new ProductMetadata { localizedTitle = lParts[1], localizedPriceString = lParts[2] } };
			}
			Instance.StoreIsConnected = true;
		}

		public Product GetProduct(string _productID)
		{
			return _productID != null && products.TryGetValue(_productID, out Product lProduct) ? lProduct : null;
		}
	}

	// Buys through its own button; no payment can be made here, so every purchase fails unpaid
	[RequireComponent(typeof(Button))]
	public class IAPButton : MonoBehaviour
	{
		public class OnPurchaseCompletedEvent : UnityEvent<Product> { }
		public class OnPurchaseFailedEvent : UnityEvent<Product, PurchaseFailureReason> { }

		public string productId;
		public OnPurchaseCompletedEvent onPurchaseComplete = new OnPurchaseCompletedEvent();
		public OnPurchaseFailedEvent onPurchaseFailed = new OnPurchaseFailedEvent();

		void Start() { GetComponent<Button>().onClick.AddListener(PurchaseProduct); }

		public void PurchaseProduct()
		{
			Product lProduct = CodelessIAPStoreListener.Instance.GetProduct(productId);
			onPurchaseFailed.Invoke(lProduct, lProduct == null ? PurchaseFailureReason.ProductUnavailable : PurchaseFailureReason.PaymentDeclined);
		}

		// Only a test's own call pays
		internal void CompletePaidPurchaseForTest()
		{
			onPurchaseComplete.Invoke(CodelessIAPStoreListener.Instance.GetProduct(productId));
		}
	}
}

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	// A rewarded advert that answers at once: Finished unless the host or a test asks otherwise
	public static class Advertisement
	{
		public static ShowResult nextResult = ShowResult.Finished;

		public static void Show(string _placementId, Action<ShowResult> _resultCallback)
		{
			Console.WriteLine(string.Format("[Advert] {0}: {1}", _placementId, nextResult));
			_resultCallback(nextResult);
		}
	}
}
