/*
 * Callback and status types shared by the query and consume flows; status values are parsed from
 * Java text by member name.
 */
using UnityEngine;

namespace GalraZo.Payments
{
    public delegate void QueryProductsDelegate(IAPProductsResponse response);

    public delegate void ConsumePurchaseDelegate(IAPResponseStatus response);

    public enum IAPResponseStatus
    {
        OK,
        FAILED,
        ITEM_ALREADY_OWNED,
        USER_CANCELLED
    }
}
