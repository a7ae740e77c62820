// Stand-in for the engine's in-app purchase package: a product catalogue built by the program, a
// store that initialises at once, purchases and the restore of owned products. No store is
// reached, so the store answers unpaid: every purchase fails as declined. Only a test's own call,
// UnityPurchasing.PayNextPurchaseInTest, makes the next purchase pay.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable, Subscription }

	public enum PurchaseProcessingResult { Complete, Pending }

	public enum PurchaseFailureReason
	{
		PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid,
		UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown
	}

	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(string productId);
	}

	public interface IStoreExtension
	{
	}

	public interface IExtensionProvider
	{
		T GetExtension<T>() where T : IStoreExtension;
	}

	public interface IAppleExtensions : IStoreExtension
	{
		/// <summary>Delivers each owned non-consumable product again through ProcessPurchase, then
		/// calls back with true.</summary>
		void RestoreTransactions(Action<bool> callback);
	}

	public interface IPurchasingModule
	{
	}

	public class StandardPurchasingModule : IPurchasingModule
	{
		public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
	}

	public class ProductDefinition
	{
		public string id { get; }
		public ProductType type { get; }

		public ProductDefinition(string id, ProductType type)
		{
			this.id = id;
			this.type = type;
		}
	}

	public class Product
	{
		public ProductDefinition definition { get; }
		public bool availableToPurchase { get; internal set; }

		internal Product(ProductDefinition definition, bool available)
		{
			this.definition = definition;
			availableToPurchase = available;
		}
	}

	public class ProductCollection
	{
		readonly Product[] products;

		internal ProductCollection(Product[] products) { this.products = products; }

		public Product[] all => (Product[])products.Clone();

		/// <summary>The product of that id, or null.</summary>
		public Product WithID(string id)
		{
			foreach (Product p in products)
				if (p.definition.id == id) return p;
			return null;
		}
	}

	public class PurchaseEventArgs
	{
		public Product purchasedProduct { get; }

		internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
	}

	/// <summary>The catalogue the program asks the store for.</summary>
	public class ConfigurationBuilder
	{
		readonly List<ProductDefinition> definitions = new List<ProductDefinition>();

		ConfigurationBuilder() { }

		public static ConfigurationBuilder Instance(IPurchasingModule module) => new ConfigurationBuilder();

		/// <summary>Adds the product; an id already added is kept as first added.</summary>
		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			if (!string.IsNullOrEmpty(id) && !definitions.Exists(d => d.id == id))
				definitions.Add(new ProductDefinition(id, type));
			return this;
		}

		public IReadOnlyList<ProductDefinition> products => definitions;
	}

	public static class UnityPurchasing
	{
		static readonly HashSet<string> owned = new HashSet<string>();
		static bool payNext;

		/// <summary>Host side: the store the program last initialised, or null.</summary>
		public static IStoreController initialisedStore => current;

		static Store current;

		static UnityPurchasing()
		{
			Engine.Resetting += () =>
			{
				owned.Clear();
				payNext = false;
				if (current != null) current.dead = true;
				current = null;
			};
		}

		/// <summary>With at least one product the store is ready at once (OnInitialized), each
		/// product available; with none, OnInitializeFailed(NoProductsAvailable).</summary>
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			if (builder == null || builder.products.Count == 0)
			{
				listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
				return;
			}
			var products = new List<Product>();
			foreach (ProductDefinition d in builder.products) products.Add(new Product(d, true));
			if (current != null) current.dead = true;
			current = new Store(listener, new ProductCollection(products.ToArray()));
			listener.OnInitialized(current, current);
		}

		/// <summary>For tests only: the next purchase (and only that one) is paid.</summary>
		public static void PayNextPurchaseInTest() => payNext = true;

		/// <summary>The store's answer to a purchase. A store from before a reset is gone and
		/// answers nothing.</summary>
		internal static void Purchase(Store store, string productId)
		{
			if (store.dead) return;
			bool paid = payNext;
			payNext = false;
			Product product = store.products.WithID(productId);
			if (product == null)
			{
				store.listener.OnPurchaseFailed(new Product(new ProductDefinition(productId, ProductType.Consumable), false), PurchaseFailureReason.ProductUnavailable);
				return;
			}
			if (!product.availableToPurchase)
			{
				store.listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable);
				return;
			}
			if (!paid)
			{
				store.listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
				return;
			}
			owned.Add(productId);
			store.listener.ProcessPurchase(new PurchaseEventArgs(product));
		}

		internal static void Restore(Store store, Action<bool> callback)
		{
			if (store.dead) return;
			foreach (Product p in store.products.all)
				if (p.definition.type == ProductType.NonConsumable && owned.Contains(p.definition.id))
					store.listener.ProcessPurchase(new PurchaseEventArgs(p));
			callback?.Invoke(true);
		}

		internal sealed class Store : IStoreController, IExtensionProvider
		{
			internal readonly IStoreListener listener;
			internal bool dead;
			readonly AppleExtensions apple;

			public ProductCollection products { get; }

			internal Store(IStoreListener listener, ProductCollection products)
			{
				this.listener = listener;
				this.products = products;
				apple = new AppleExtensions(this);
			}

			public void InitiatePurchase(string productId) => Purchase(this, productId);

			/// <summary>The Apple extension; no other extension is here (default).</summary>
			public T GetExtension<T>() where T : IStoreExtension => apple is T t ? t : default;
		}

		sealed class AppleExtensions : IAppleExtensions
		{
			readonly Store store;

			internal AppleExtensions(Store store) { this.store = store; }

			public void RestoreTransactions(Action<bool> callback) => Restore(store, callback);
		}
	}
}
