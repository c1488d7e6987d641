/*
 * Records a selected item's name together with its price.
 */
using UnityEngine;

public class SelectItem {
    public string itemName;
    public int itemPrice;
}
