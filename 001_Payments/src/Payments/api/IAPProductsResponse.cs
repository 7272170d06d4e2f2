using System.Collections.Generic;
using UnityEngine;

namespace GalraZo.Payments
{
    /// <summary>
    /// IAPProductsResponse is class that stores information gathered from the query SKU call. It is instantiated
    /// prior to the API returning this as a response to the query SKU call. The class allows developers to see the
    /// response status, and the SKU information.
    /// </summary>
    public class IAPProductsResponse : AndroidJavaProxy
    {
        private IAPResponseStatus status;
        private List<IAPProduct> products;

        /// <summary>
        /// The base constructor names a Java interface, so building this object also creates a Java
        /// proxy.
        /// </summary>
        public IAPProductsResponse(List<IAPProduct> products) : base("com.meltetro.client.purchase.IAPProductsResponse")
        {
            status = IAPResponseStatus.OK;
            this.products = products;
        }

        public IAPResponseStatus getStatus()
        {
            return this.status;
        }

        public List<IAPProduct> getProducts()
        {
            return this.products;
        }
    }
}
