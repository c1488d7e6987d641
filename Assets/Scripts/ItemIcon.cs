/*
 * Item button that, on touch begin, shrinks to ScaleRatio of its starting scale over duringTime,
 * plays the click sound and reports itemName to the ItemPageController set in the inspector or by
 * passRef. Touch end or cancel stops the running tween and scales it back.
 */
using UnityEngine;

public class ItemIcon : GUI3D {
    public Renderer itemTexture;
    public TextMesh itemPrice;
    public string itemName;
    public bool isSelectIcon = false;
    public int SelectBtn;
    private Vector3 _orgScale;
    public ItemPageController itemPageController;

    public float ScaleRatio = 0.85f;

    public float duringTime = 0.5f;

    public void Start() {
        // Captured once here, and every shrink and restore is computed from it: a scale of 1 at
        // ratio 0.85 shrinks to 0.85.
        _orgScale = gameObject.transform.localScale;
    }

    public void passRef(ItemPageController ipc) {
        itemPageController = ipc;
    }

    #region private function

    void FingerBegin(FingerTouch fingerTouch) {
        pressed();
        ClickButton();
    }

    void ClickButton() {
        // Select icons use the two-argument overload, which also passes SelectBtn.
        if (!isSelectIcon)
            itemPageController.clickedItemIcon(itemName);
        else
            itemPageController.clickedItemIcon(itemName, SelectBtn);
    }

    void FingerEnd(FingerTouch fingerTouch) {
        touchEndAction();
    }

    void touchEndAction() {
        handsUp();
    }

    void FingerCancel() {
        touchCancelAction();
    }

    void touchCancelAction() {
        handsUp();
    }

    void pressed() {
        iTween.ScaleTo(gameObject, iTween.Hash("x", _orgScale.x * ScaleRatio, "y", _orgScale.y * ScaleRatio,
                            "z", _orgScale.z * ScaleRatio, "time", duringTime));
        AudioController.PlayOneShot(AudioClipRef.btnClick);
    }

    void handsUp() {
        iTween.Stop(gameObject);
        iTween.ScaleTo(gameObject, iTween.Hash("x", _orgScale.x, "y", _orgScale.y,
                        "z",  _orgScale.z, "time", duringTime));
    }
    #endregion
}
