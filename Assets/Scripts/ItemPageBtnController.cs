/*
 * Turns an item-page button type into the matching ItemPageController call for confirm, next page
 * or previous page; other types do nothing.
 */
using UnityEngine;

public class ItemPageBtnController : MonoBehaviour {
	public ItemPageController itemPageController;

    public void Start() {
        // Replaces any inspector value with the ItemPageController on this same GameObject, or
        // with null if there is none.
        itemPageController = GetComponent<ItemPageController>();
    }

    public void clickedBtn(ItemPageBtnType ipbt) {
        switch (ipbt) {
            case ItemPageBtnType.Confirm:
                itemPageController.clickedConfirm();
                break;
            case ItemPageBtnType.NextPage:
                itemPageController.clickedNextPage();
                break;
            case ItemPageBtnType.PerviousPage:
                itemPageController.clickedPreviousPage();
                break;
            default:
                break;
        }
    }
}
