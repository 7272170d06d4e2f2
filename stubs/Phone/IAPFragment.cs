// Stand-in for the billing plugin com.meltetro.client.purchase.IAPFragment and the store behind it (not rebuilt).
// Purchases answer unpaid unless a test's own call turns paying on.
using System.Collections.Generic;
using System.Linq;
using com.unity3d.player;
using java.util;
using UnityEngine;

namespace com.meltetro.client.purchase
{
    public class IAPFragment
    {
        public enum Status { OK, FAILED }

        public class Product
        {
            readonly string sku, name, description, price;
            internal Product(string sku, string name, string description, string price) { this.sku = sku; this.name = name; this.description = description; this.price = price; }
            public string getSku() { return sku; }
            public string getName() { return name; }
            public string getDescription() { return description; }
            public string getPrice() { return price; }
        }

        public class ProductsResponse
        {
            readonly ArrayList products;
            internal ProductsResponse(ArrayList products) { this.products = products; }
            public ArrayList getProducts() { return products; }
        }

        public static IAPFragment instance;
        static readonly List<Product> catalogue = new List<Product>();
        static readonly List<KeyValuePair<string, string>> owned = new List<KeyValuePair<string, string>>();
        static bool paying;
        static int tokens;
        readonly string objectName;

        IAPFragment(string objectName) { this.objectName = objectName; }

        // The host fills the catalogue.
        public static void AddProduct(string sku, string name, string description, string price)
        {
            catalogue.Add(new Product(sku, name, description, price));
        }

        // Only a test's own call turns paying on.
        public static void SetPaying(bool pays) { paying = pays; }

        internal static void Reset()
        {
            instance = null;
            catalogue.Clear();
            owned.Clear();
            paying = false;
        }

        public static void start(string objectName) { instance = new IAPFragment(objectName); }

        public void initIAPClient() { Send("onIAPClientConnectionSuccess", "connected"); }

        public void disconnect() { Send("onIAPClientDisconnected", "disconnected"); }

        public void queryProducts(ArrayList skus, AndroidJavaProxy listener)
        {
            var found = new ArrayList();
            foreach (Product p in catalogue.Where(p => skus.items.Contains(p.getSku()))) found.add(p);
            listener.Invoke("onQueryProductResponse", new ProductsResponse(found));
        }

        public void startPurchase(string sku)
        {
            if (!catalogue.Any(p => p.getSku() == sku)) return;
            if (owned.Any(p => p.Key == sku)) Send("onPurchasesUpdated", "ITEM_ALREADY_OWNED:status:[]");
            else if (!paying) Send("onPurchasesUpdated", "USER_CANCELLED:status:[]");
            else
            {
                owned.Add(new KeyValuePair<string, string>(sku, "token" + ++tokens));
                Send("onPurchasesUpdated", "OK:status:" + Owned());
            }
        }

        public void queryPurchases() { Send("onPurchasesUpdated", "OK:status:" + Owned()); }

        public void consumePurchase(string sku, AndroidJavaProxy listener)
        {
            int removed = owned.RemoveAll(p => p.Key == sku);
            listener.Invoke("onConsumePurchaseResponse", removed > 0 ? Status.OK : Status.FAILED);
        }

        static string Owned()
        {
            return "[" + string.Join(",", owned.Select(p => "{\"sku\":\"" + p.Key + "\",\"token\":\"" + p.Value + "\"}")) + "]";
        }

        void Send(string method, string message) { UnityPlayer.UnitySendMessage(objectName, method, message); }
    }
}
