// Stand-in for Unity IAP (UnityEngine.Purchasing) and its receipt validator: a billing stand-in whose store answers unpaid.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using UnityEngine.Purchasing.Security;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable }
    public enum PurchaseProcessingResult { Complete }
    public enum InitializationFailureReason { }
    public enum PurchaseFailureReason { PaymentDeclined }

    public static class GooglePlay
    {
        public const string Name = "GooglePlay";
    }

    public interface IExtensionProvider { }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public class ProductDefinition
    {
        public string id { get; private set; }
        internal ProductDefinition(string id) { this.id = id; }
    }

    public class Product
    {
        public ProductDefinition definition { get; private set; }
        /// <summary>
        /// Always true here, while Unity IAP reports whether the store returned the product as
        /// purchasable.
        /// </summary>
        public bool availableToPurchase { get { return true; } }
        public string receipt { get; internal set; }
        internal Product(ProductDefinition definition) { this.definition = definition; }
    }

    public class ProductCollection
    {
        readonly List<Product> all;
        internal ProductCollection(IEnumerable<Product> products) { all = products.ToList(); }
        public Product WithID(string id) { return all.FirstOrDefault(p => p.definition.id == id); }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; private set; }
        internal PurchaseEventArgs(Product product) { purchasedProduct = product; }
    }

    public class IDs : IEnumerable<KeyValuePair<string, string>>
    {
        readonly List<KeyValuePair<string, string>> ids = new List<KeyValuePair<string, string>>();

        public void Add(string id, params string[] stores)
        {
            foreach (string store in stores) ids.Add(new KeyValuePair<string, string>(store, id));
        }

        public IEnumerator<KeyValuePair<string, string>> GetEnumerator() { return ids.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> products = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(); }

        /// <summary>
        /// Type and store IDs are ignored, and only the id becomes a product.
        /// </summary>
        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            products.Add(new ProductDefinition(id));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            // Initialization completes at once and never fails here, while Unity IAP reports
            // asynchronously and may call OnInitializeFailed.
            listener.OnInitialized(new Store(listener, builder.products), new Extensions());
        }

        class Extensions : IExtensionProvider { }

        class Store : IStoreController
        {
            readonly IStoreListener listener;
            public ProductCollection products { get; private set; }

            public Store(IStoreListener listener, IEnumerable<ProductDefinition> definitions)
            {
                this.listener = listener;
                products = new ProductCollection(definitions.Select(d => new Product(d)));
            }

            public void InitiatePurchase(Product product)
            {
                // Every purchase is declined, so ProcessPurchase is never called, unlike a real
                // store after payment.
                Console.WriteLine("store: purchase " + product.definition.id + " declined (unpaid)");
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }
        }
    }
}

namespace UnityEngine.Purchasing.Security
{
    public static class GooglePlayTangle
    {
        /// <summary>
        /// Fixed ASCII bytes here, not the app's key data.
        /// </summary>
        public static byte[] Data() { return Encoding.ASCII.GetBytes("GOOGLE_PLAY_TANGLE_PLACEHOLDER"); }
    }

    public static class AppleTangle
    {
        public static byte[] Data() { return Encoding.ASCII.GetBytes("APPLE_TANGLE_PLACEHOLDER"); }
    }

    public class IAPSecurityException : Exception
    {
        public IAPSecurityException(string message) : base(message) { }
    }

    public enum GooglePlayPurchaseState { Purchased }

    public interface IPurchaseReceipt
    {
        string productID { get; }
        DateTime purchaseDate { get; }
        string transactionID { get; }
    }

    public class GooglePlayReceipt : IPurchaseReceipt
    {
        public string productID { get; internal set; }
        public DateTime purchaseDate { get; internal set; }
        public string transactionID { get; internal set; }
        public GooglePlayPurchaseState purchaseState { get; internal set; }
    }

    // Receipts read "store|appId|productId|transactionId|ticks|signature", the signature an HMAC-SHA256
    // of the other fields keyed by the Google Play tangle.
    public class CrossPlatformValidator
    {
        readonly byte[] googleKey;
        readonly string appId;

        /// <summary>
        /// The Apple certificate is unused and the Google key becomes an HMAC key, whereas Unity's
        /// validator uses that key to check Google's RSA signature on the JSON receipt.
        /// </summary>
        public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId)
        {
            googleKey = googlePublicKey;
            appId = appBundleId;
        }

        internal static string Sign(byte[] key, params string[] fields)
        {
            string body = string.Join("|", fields);
            using (var hmac = new HMACSHA256(key))
                return body + "|" + BitConverter.ToString(hmac.ComputeHash(Encoding.UTF8.GetBytes(body))).Replace("-", "");
        }

        public IPurchaseReceipt[] Validate(string unityIAPReceipt)
        {
            string[] f = (unityIAPReceipt ?? "").Split('|');
            if (f.Length != 6 || Sign(googleKey, f.Take(5).ToArray()) != unityIAPReceipt)
                throw new IAPSecurityException("receipt not signed by the store");
            if (f[0] != GooglePlay.Name || f[1] != appId)
                throw new IAPSecurityException("receipt for another store or app");
            return new IPurchaseReceipt[] { new GooglePlayReceipt {
                productID = f[2], transactionID = f[3], purchaseDate = new DateTime(long.Parse(f[4]), DateTimeKind.Utc),
                purchaseState = GooglePlayPurchaseState.Purchased } };
        }
    }
}
