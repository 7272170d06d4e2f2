using System.Collections.Generic;
using UnityEngine;

namespace GalraZo.Payments
{
    /// <summary>
    /// Product is a class used internally by the Payment plugin to send information to a Unity UI Content Delivery object in
    /// your Unity project.
    /// </summary>
    [System.Serializable]
    public class Product
    {
        public string description;
        public string name;
        public string price;
        public string sku;
        /// <summary>
        /// Never set by the factories below. It stays false unless the caller sets it.
        /// </summary>
        public bool isPurchased = false;

        public Product(string sku, string name, string description, string price)
        {
            this.sku = sku;
            this.name = name;
            this.description = description;
            this.price = price;
        }

        public static Product createFromIapProduct(IAPProduct iapProduct)
        {
            return new Product(iapProduct.getSku(), iapProduct.getName(), iapProduct.getDescription(),
                iapProduct.getPrice());
        }

        /// <summary>
        /// Converts the list in order, one Product per item. A null list throws.
        /// </summary>
        public static List<Product> createFromIapProducts(List<IAPProduct> iapProducts)
        {
            List<Product> productsList = new List<Product>();

            foreach (IAPProduct iapProduct in iapProducts)
            {
                Product product = createFromIapProduct(iapProduct);
                productsList.Add(product);
            }

            return productsList;
        }
    }
}
