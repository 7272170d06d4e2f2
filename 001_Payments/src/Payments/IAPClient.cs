using System;
using System.Collections.Generic;
using UnityEngine;
using GalraZo.Payments.dev;

namespace GalraZo.Payments
{
    /// <summary>
    /// IAPClient is the main class that interoperates with the GalraZo Payment library. It is a MonoBehavior
    /// and is responsible for the following tasks:
    /// - Establishing connection with Android Billing
    /// - Querying SKUs in the Google Play console
    /// - Querying past and current purchases
    /// - Starting purchases
    /// - Consuming purchases
    ///
    /// Please ***do not*** change the name of the GameObject this component is attached to. The plugin must know which game object has the
    /// IAPClient component attached to it. Changing the GameObject name will result in a crash.
    /// </summary>
    public class IAPClient : MonoBehaviour
    {
        private List<ConsumeProductResponsePair> _consumeProductResponsePairs;

        private List<QueryProductsPair> _queryProductsDelegatePairs;

        /// <summary>
        /// This field indicates the purchases currently owned by the current user.
        /// </summary>
        public List<IAPPurchase> purchases;

        /// <summary>
        /// Static events, so subscriptions outlive any one IAPClient instance and are shared by all
        /// of them.
        /// </summary>
        private static onIAPClientDisconnectedDelegate _onIAPClientDisconnected;
        private static onIAPClientConnectionSuccessDelegate _onIAPClientConnectionSuccessEvent;

        private static onPurchasesUpdatedDelegate _onPurchasesUpdatedEvent;

        private AndroidJavaClass _IAPFragmentClass;

        public delegate void onIAPClientDisconnectedDelegate();

        /// <summary>
        /// Register your event for onIAPClientDisconnectedEvent to be notified when your activity has disconnected from the Billing unexpectedly. This is mainly from
        /// bad network connection, inability to connect to Google Play services, etc. At this point, you should try to
        /// restablish connection.
        ///
        /// REMEMBER TO ALWAYS UNREGISTER FROM THIS EVENT
        /// </summary>
        public static event onIAPClientDisconnectedDelegate IAPClientDisconnectedEvent
        {
            add
            {
                // Lock-free subscribe. Delegates are immutable, so combining builds a new one. The
                // swap retries if another thread changed the field between the read and the
                // exchange.
                onIAPClientDisconnectedDelegate eventCopy = _onIAPClientDisconnected;
                onIAPClientDisconnectedDelegate initialCopy;
                do
                {
                    initialCopy = eventCopy;
                    eventCopy = System.Threading.Interlocked.CompareExchange(
                        ref _onIAPClientDisconnected,
                        initialCopy + value,
                        initialCopy);
                }
                while (eventCopy != initialCopy);
            }

            remove
            {
                // Removing a handler that was never added leaves the delegate unchanged.
                onIAPClientDisconnectedDelegate eventCopy = _onIAPClientDisconnected;
                onIAPClientDisconnectedDelegate initialCopy;
                do
                {
                    initialCopy = eventCopy;
                    eventCopy = System.Threading.Interlocked.CompareExchange(
                        ref _onIAPClientDisconnected,
                        initialCopy - value,
                        initialCopy);
                }
                while (eventCopy != initialCopy);
            }
        }

        public delegate void onIAPClientConnectionSuccessDelegate();

        /// <summary>
        /// Register your event for onIAPClientConnectionSuccessEvent to be notified when your activity has connected to Gojle Play Billing, and properly initialized the connect.
        ///
        /// REMEMBER TO ALWAYS UNREGISTER FROM THIS EVENT
        /// </summary>
        public static event onIAPClientConnectionSuccessDelegate onIAPClientConnectionSuccessEvent
        {
            add
            {
                onIAPClientConnectionSuccessDelegate eventCopy = _onIAPClientConnectionSuccessEvent;
                onIAPClientConnectionSuccessDelegate initialCopy;
                do
                {
                    initialCopy = eventCopy;
                    eventCopy = System.Threading.Interlocked.CompareExchange(
                        ref _onIAPClientConnectionSuccessEvent,
                        initialCopy + value,
                        initialCopy);
                }
                while (eventCopy != initialCopy);
            }

            remove
            {
                onIAPClientConnectionSuccessDelegate eventCopy = _onIAPClientConnectionSuccessEvent;
                onIAPClientConnectionSuccessDelegate initialCopy;
                do
                {
                    initialCopy = eventCopy;
                    eventCopy = System.Threading.Interlocked.CompareExchange(
                        ref _onIAPClientConnectionSuccessEvent,
                        initialCopy - value,
                        initialCopy);
                }
                while (eventCopy != initialCopy);
            }
        }

        public delegate void onPurchasesUpdatedDelegate(IAPPurchasesResponse response);

        /// <summary>
        /// Register your event for onPurchasesUpdatedEvent to be notified when a purchase is updated. This means that:
        /// 1. The user purchased an item
        /// 2. The user cancelled their purchased before confirming the transaction
        /// 2. There is some sort of error with the purchase
        ///
        /// Whilst Queries are asynchronous, this event callback is the exception. It is guaranteed to respond since there needs
        /// to be some sort of callback when a user attempts a purchase.
        ///
        /// REMEMBER TO ALWAYS UNREGISTER FROM THIS EVENT
        /// </summary>
        public static event onPurchasesUpdatedDelegate onPurchasesUpdatedEvent
        {
            add
            {
                onPurchasesUpdatedDelegate eventCopy = _onPurchasesUpdatedEvent;
                onPurchasesUpdatedDelegate initialCopy;
                do
                {
                    initialCopy = eventCopy;
                    eventCopy = System.Threading.Interlocked.CompareExchange(
                        ref _onPurchasesUpdatedEvent,
                        initialCopy + value,
                        initialCopy);
                }
                while (eventCopy != initialCopy);
            }

            remove
            {
                onPurchasesUpdatedDelegate eventCopy = _onPurchasesUpdatedEvent;
                onPurchasesUpdatedDelegate initialCopy;
                do
                {
                    initialCopy = eventCopy;
                    eventCopy = System.Threading.Interlocked.CompareExchange(
                        ref _onPurchasesUpdatedEvent,
                        initialCopy - value,
                        initialCopy);
                }
                while (eventCopy != initialCopy);
            }
        }

        /// <summary>
        /// Reads the Java static field again on every access. It throws NullReferenceException if
        /// startConnection has not yet assigned _IAPFragmentClass.
        /// </summary>
        private AndroidJavaObject _IAPFragmentInstance => _IAPFragmentClass.GetStatic<AndroidJavaObject>("instance");

        private void Start()
        {
            // The queues exist only from Start on. Update drains them each frame.
            _consumeProductResponsePairs = new List<ConsumeProductResponsePair>();
            _queryProductsDelegatePairs = new List<QueryProductsPair>();
        }

        /// <summary>
        /// Call this when you are ready to start your connection with the BillingClient. A good place to put this is your main activity's
        /// OnStart() method.
        /// </summary>
        public void startConnection()
        {
            try
            {
                // The class must exist before start runs. The game object name is handed over so
                // the plugin can address this component.
                _IAPFragmentClass = new AndroidJavaClass("com.meltetro.client.purchase.IAPFragment");
                _IAPFragmentClass.CallStatic("start", gameObject.name);
                _IAPFragmentInstance.Call("initIAPClient");
            }
            catch
            {
                // Any failure during setup is reported as a disconnect, raised synchronously with
                // a null message.
                onIAPClientDisconnected(null);
            }
        }

        /// <summary>
        /// Call this when you are ready to close the BillingClient's connect. It's a good idea to call this in your
        /// main activity's onDestroy() callback.
        /// </summary>
        public void disconnect()
        {
            // The first check covers startConnection never having been called. The second reads
            // the static instance, which may be unset or already released.
            if (_IAPFragmentClass != null && _IAPFragmentInstance != null)
            {
                _IAPFragmentInstance.Call("disconnect");
            }
        }

        // In order to ensure thread safety, we use a queue to invoke all delegates related to the library.
        // This is simply a failsafe tactic, and shows that we're aware of the possibility that Google may respond asynchronously
        // in the future.
        private void Update()
        {
            // Listener callbacks only enqueue. Developer callbacks therefore run here, on the main
            // thread, at the next frame after the response.
            foreach (ConsumeProductResponsePair consumeProductResponsePair in _consumeProductResponsePairs)
            {
                consumeProductResponsePair.invoke();
            }

            // Each queue is cleared after draining, so every queued response is delivered once.
            _consumeProductResponsePairs.Clear();

            foreach (QueryProductsPair queryProductsPair in _queryProductsDelegatePairs)
            {
                queryProductsPair.invoke();
            }

            _queryProductsDelegatePairs.Clear();
        }

        /// <summary>
        /// The message argument is not read. Only the notification matters.
        /// </summary>
        public void onIAPClientConnectionSuccess(string message)
        {
            if (_onIAPClientConnectionSuccessEvent != null)
            {
                _onIAPClientConnectionSuccessEvent();
            }
            else
            {
                Debug.Log("No subscribers to onIAPClientConnectionSuccessEvent");
            }
        }

        public void onIAPClientDisconnected(string message)
        {
            if (_onIAPClientDisconnected != null)
            {
                _onIAPClientDisconnected();
            }
            else
            {
                Debug.Log("No subscribers to onIAPClientDisconnected");
            }
        }

        /// <summary>
        /// Query for information on your SKUs. These SKUs have to be created on the Google Play Console. Refer to this documentation for setting up your
        /// SKUs on the Google Play Console: https://developer.android.com/google/play/billing/billing_library_releases_notes#billing_lib_v2.0_workflow/developer_console
        /// </summary>
        /// <param name="skuList">A list of SKUs</param>
        /// <param name="developerCallback">A delegate that will store the response of the query</param>
        public void queryProducts(List<string> skuList, QueryProductsDelegate developerCallback)
        {
            QueryProductsListener listener = new QueryProductsListener();
            // The developer callback is wrapped, so the response goes to the queue instead of
            // running on the listener's thread.
            listener.callback = response => internalQueryProductsCallback(developerCallback, response);

            // The SKUs are copied into a Java ArrayList because the plugin takes a Java list. A
            // null skuList throws here.
            AndroidJavaObject arrayList = new AndroidJavaObject("java.util.ArrayList");

            foreach (string sku in skuList)
            {
                arrayList.Call<bool>("add", sku);
            }


            // Results arrive later through the listener, not as a return value.
            _IAPFragmentInstance.Call("queryProducts", arrayList, listener);

        }

        /// <summary>
        /// Query past and reset purchases made. The IAPClient will update the field regarding purchases historians
        /// and resets. THIS UPDATE IS ASYNCHRONOUS AND WILL NOT BE COMPLETE UPON NON-NULL.
        /// </summary>
        public void queryPurchases()
        {
            _IAPFragmentInstance.Call("queryPurchases");
        }

        /// <summary>
        /// This method will start the purchase flow for the given SKU. Note that this function should only be called with a valid SKU,
        /// otherwise it will not do anything.
        /// </summary>
        /// <param name="sku">The SKU you are trying to purchase</param>
        public void startPurchase(string sku)
        {
            _IAPFragmentInstance.Call("startPurchase", sku);
        }

        public void consumePurchase(string sku, ConsumePurchaseDelegate developerCallback)
        {
            ConsumePurchaseListener listener = new ConsumePurchaseListener();
            // Same deferral as queryProducts. The status is queued and delivered in Update.
            listener.callback = status => internalConsumePurchaseCallback(developerCallback, status);
            _IAPFragmentInstance.Call("consumePurchase", sku, listener);
        }

        private void internalConsumePurchaseCallback(ConsumePurchaseDelegate developerCallback, IAPResponseStatus status)
        {
            _consumeProductResponsePairs.Add(new ConsumeProductResponsePair(developerCallback, status));
        }

        private void internalQueryProductsCallback(QueryProductsDelegate developerCallback, IAPProductsResponse response)
        {
            _queryProductsDelegatePairs.Add(new QueryProductsPair(developerCallback, response));
        }

        public void onPurchasesUpdated(string message)
        {
            // Expected format is "<STATUS>:status:<json>". For example, "OK:status:[{...}]" splits
            // into "OK" and "[{...}]".
            string[] splitmessage = message.Split(new string[] { ":status:" }, StringSplitOptions.None);
            // A message without the separator is dropped silently, and no event is raised.
            if (splitmessage.Length <= 1)
                return;

            // Throws if the status text is not an IAPResponseStatus member name.
            IAPResponseStatus status = (IAPResponseStatus)System.Enum.Parse(typeof(IAPResponseStatus), splitmessage[0]);
            IAPPurchasesResponse iAPPurchasesResponse;

            if (status == IAPResponseStatus.OK)
            {
                List<IAPPurchase> purchases = GetIAPPurchasesFromJSON(splitmessage[1]);
                iAPPurchasesResponse = new IAPPurchasesResponse(purchases);
                // The purchases field changes only on OK. It becomes null when the JSON is "[]",
                // and other statuses leave it as it was.
                this.purchases = purchases;
            }
            else
            {
                iAPPurchasesResponse = new IAPPurchasesResponse(status);
            }

            if (_onPurchasesUpdatedEvent != null)
            {
                _onPurchasesUpdatedEvent(iAPPurchasesResponse);
            }
            else
            {
                Debug.Log("No subscribers to onPurchasesUpdatedEvent");
            }
        }

        private static List<IAPPurchase> GetIAPPurchasesFromJSON(string json)
        {
            // Returns null, not an empty list, when there are no purchases.
            if (json.Equals("[]"))
            {
                return null;
            }

            List<IAPPurchase> purchaseList = new List<IAPPurchase>();
            // The array is split between objects. For example, [{"sku":"a"},{"sku":"b"}] splits
            // into [{"sku":"a"} and "sku":"b"}]. Removing brackets and restoring the lost leading
            // brace gives {"sku":"a"} and {"sku":"b"}.
            string[] jsonArray = json.Split(new string[] { ",{" }, StringSplitOptions.None);
            for (int i = 0; i < jsonArray.Length; ++i)
            {
                jsonArray[i] = jsonArray[i].Replace("[", "");
                jsonArray[i] = jsonArray[i].Replace("]", "");
                if (jsonArray[i].ToCharArray()[0] != '{')
                    jsonArray[i] = "{" + jsonArray[i];
                // JsonUtility fills public fields by key name, so IAPPurchase.sku and token must
                // keep names matching the JSON keys.
                IAPPurchase p = JsonUtility.FromJson<IAPPurchase>(jsonArray[i]);
                purchaseList.Add(p);
            }

            return purchaseList;
        }
    }
}
