/*
 * Pairs a purchase price string with the number of coins it grants.
 */
using UnityEngine;

public class InAppPurchaseInfo {
    public string purchasePrice;
    public int addCoins;
}
