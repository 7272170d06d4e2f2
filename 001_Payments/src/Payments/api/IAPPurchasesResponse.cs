using System.Collections.Generic;
using UnityEngine;


namespace GalraZo.Payments
{
    /// <summary>
    /// IAPPurchasesResponse is stores potential purchases made by a user of the developer's
    /// Unity application. The Unity SDK queries for user purchases ONLY when the IAPClient
    /// has completed a successful connection with the Android Billing API.
    ///
    /// Developers using this class should pay close attention to response codes it has to
    /// offer: OK, ITEM_ALREADY_OWNED, USER_CANCELLED, FAILED.
    ///
    /// To make full use of this API, developers may run queryPurchases() anytime they wish to refresh the object
    /// in order to be kept up-to-date with changes to user purchases.
    /// </summary>
    public class IAPPurchasesResponse
    {
        private IAPResponseStatus status;

        private List<IAPPurchase> purchaseList;

        /// <summary>
        /// Leaves purchaseList null, so callers should check the status before reading the list.
        /// </summary>
        public IAPPurchasesResponse(IAPResponseStatus status)
        {
            this.status = status;
        }

        /// <summary>
        /// Status is OK even when the list is null, as happens when the JSON was "[]".
        /// </summary>
        public IAPPurchasesResponse(List<IAPPurchase> purchaseList)
        {
            this.status = IAPResponseStatus.OK;
            this.purchaseList = purchaseList;
        }

        public IAPResponseStatus getStatus()
        {
            return status;
        }

        /// <summary>
        /// Lets the status be changed after construction without touching the list.
        /// </summary>
        public void setStatus(IAPResponseStatus status)
        {
            this.status = status;
        }

        public List<IAPPurchase> getPurchaseList()
        {
            return purchaseList;
        }
    }
}
