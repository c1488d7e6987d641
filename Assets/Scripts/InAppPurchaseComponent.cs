/*
 * Holds an array of in-app purchase entries, each a price and a coin amount.
 */
using UnityEngine;

public class InAppPurchaseComponent  {
    public InAppPurchaseInfo[] inAppPurchaseInfo;
}
