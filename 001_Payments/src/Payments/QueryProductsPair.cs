/*
 * Pairs a query-products callback with its response so IAPClient can queue it from the Java
 * listener, invoke it in its next Update, then clear the queue.
 */
using UnityEngine;
using GalraZo.Payments;

namespace GalraZo.Payments.dev
{
    public class QueryProductsPair
    {
        private QueryProductsDelegate _queryProductsDelegate;
        private IAPProductsResponse _response;

        public QueryProductsPair(QueryProductsDelegate queryProductsDelegate, IAPProductsResponse response)
        {
            _queryProductsDelegate = queryProductsDelegate;
            _response = response;
        }

        public void invoke()
        {
            _queryProductsDelegate(_response);
        }
    }
}
