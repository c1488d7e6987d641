/*
 * Pairs a magic item's name with its price.
 */
using UnityEngine;

public class MagicItem  {
    public string itemName;
    public int itemPrice;
}
