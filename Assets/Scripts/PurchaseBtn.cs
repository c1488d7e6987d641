/*
 * Lists purchase buttons: four products, Tapjoy, Cancel and adRemove.
 */
using UnityEngine;

public enum PurchaseBtn{
	Product0, Product1, Product2, Product3, Tapjoy, Cancel, adRemove
}
