/*
 * Holds the array of magic items with their names and prices.
 */
using UnityEngine;

public class MagicItemComponent  {
    public MagicItem[] magicItem;
}
