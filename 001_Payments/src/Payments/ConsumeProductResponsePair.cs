/*
 * Holds a consume callback with the status it should receive, so IAPClient can queue the pair from
 * the Java listener and deliver it later from Update.
 */
using UnityEngine;
using GalraZo.Payments;

namespace GalraZo.Payments.dev
{
    public class ConsumeProductResponsePair
    {
        private ConsumePurchaseDelegate _consumePurchaseDelegate;
        private IAPResponseStatus _status;

        public ConsumeProductResponsePair(ConsumePurchaseDelegate consumePurchaseDelegate, IAPResponseStatus status)
        {
            _consumePurchaseDelegate = consumePurchaseDelegate;
            _status = status;
        }

        public void invoke()
        {
            _consumePurchaseDelegate(_status);
        }
    }
}
