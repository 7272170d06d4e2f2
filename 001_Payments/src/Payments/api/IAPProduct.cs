using UnityEngine;

namespace GalraZo.Payments
{
    /// <summary>
    /// IAPProduct is a class that stores information necessary for the Unity SDK to
    /// later instantiate itself as an IAPProduct object. Users of the plugin can
    /// call this function and get the following information:
    /// - SKU
    /// - Name
    /// - Description
    /// - Price
    /// </summary>
    public class IAPProduct
    {
        private string sku;
        private string name;
        private string description;
        private string price;

        /// <summary>
        /// Stores values as given, with no validation. Any of them may be null if the Java side
        /// returns null.
        /// </summary>
        public IAPProduct(string sku, string name, string description, string price)
        {
            this.sku = sku;
            this.name = name;
            this.description = description;
            this.price = price;
        }

        public string getSku()
        {
            return this.sku;
        }

        public string getName()
        {
            return this.name;
        }

        public string getDescription()
        {
            return this.description;
        }

        public string getPrice()
        {
            return this.price;
        }
    }
}
