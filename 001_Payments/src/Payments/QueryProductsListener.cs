/*
 * Receives the Java query-products result through a proxy for the named Java listener interface.
 * It copies each Java product's SKU, name, description and price into an IAPProduct list, then
 * passes the list, wrapped in an IAPProductsResponse with status OK, to the callback. IAPClient
 * sets that callback to queue the response for its Update loop.
 */
using System.Collections.Generic;
using UnityEngine;
using GalraZo.Payments.dev;

namespace GalraZo.Payments
{
    public class QueryProductsListener : AndroidJavaProxy
    {
        public QueryProductsDelegate callback;

        public QueryProductsListener() : base("com.meltetro.client.purchase.IAPClient$QueryProductsListener")
        {
        }

        private void onQueryProductResponse(AndroidJavaObject response)
        {
            AndroidJavaObject products = response.Call<AndroidJavaObject>("getProducts");
            List<IAPProduct> productList = new List<IAPProduct>();

            int productsSize = products.Call<int>("size");
            // The size is read once before the loop, so an empty Java list gives an empty product
            // list rather than null.
            for (int i = 0; i < productsSize; ++i)
            {
                AndroidJavaObject currentProduct = products.Call<AndroidJavaObject>("get", i);
                string sku = currentProduct.Call<string>("getSku");
                string name = currentProduct.Call<string>("getName");
                string description = currentProduct.Call<string>("getDescription");
                string price = currentProduct.Call<string>("getPrice");

                productList.Add(new IAPProduct(sku, name, description, price));
            }

            callback(new IAPProductsResponse(productList));
        }
    }
}
