/*
 * Receives the Java consume-purchase result through a proxy for the named Java listener interface,
 * converts the status to IAPResponseStatus and passes it to the callback IAPClient assigns.
 */
using UnityEngine;

namespace GalraZo.Payments.dev
{
    public class ConsumePurchaseListener : AndroidJavaProxy
    {
        public ConsumePurchaseDelegate callback;

        public ConsumePurchaseListener() : base("com.meltetro.client.purchase.IAPClient$ConsumePurchaseListener")
        {
        }

        private void onConsumePurchaseResponse(AndroidJavaObject status)
        {
            string statusString = status.Call<string>("toString");
            // Enum.Parse throws if the Java status text matches no member name exactly, case
            // included.
            IAPResponseStatus iapResponseStatus =
                (IAPResponseStatus)System.Enum.Parse(typeof(IAPResponseStatus), statusString);
            callback(iapResponseStatus);
        }
    }
}
