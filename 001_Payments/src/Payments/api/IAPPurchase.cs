using UnityEngine;


namespace GalraZo.Payments
{
    /// <summary>
    /// IAPPurchase is the class that represents a specific purchase instance. It is mainly used to inform developers
    /// of a past purchase made a user of his Unity application.
    /// </summary>
    public class IAPPurchase
    {
        /// <summary>
        /// Public so JsonUtility can fill them. The names must match the JSON keys.
        /// </summary>
        public string sku;
        public string token;

        private IAPPurchase(string sku, string token)
        {
            this.sku = sku;
            this.token = token;
        }

        public string getSku()
        {
            return this.sku;
        }

        public string getToken()
        {
            return this.token;
        }
    }
}
