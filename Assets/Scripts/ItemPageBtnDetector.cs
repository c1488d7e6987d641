/*
 * Generic item-page button: a touch begin shrinks it and plays the click sound, then forwards its
 * itemPageBtnType to ItemPageBtnController. Touch end or cancel stops the tween and restores the
 * scale captured in Start.
 */
using UnityEngine;

public class ItemPageBtnDetector : GUI3D {

	public ItemPageBtnType itemPageBtnType;
    public ItemPageBtnController itemPageBtnController;

    private Vector3 _orgScale;

    public float ScaleRatio = 0.85f;

    public float duringTime = 0.5f;

    private void Start() {
        // Base for every scale tween: pressed and handsUp both work from this value, so 0.85 of
        // (2,2,2) gives (1.7,1.7,1.7).
        _orgScale = gameObject.transform.localScale;
    }

    #region private function

    void FingerBegin(FingerTouch fingerTouch) {
        ClickButton();
    }
    //IMPORTANT : this method only applied in button detector 
    //that can reuse in different object
    void ClickButton() {
        pressed();
        itemPageBtnController.clickedBtn(itemPageBtnType);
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
        // Stopping first drops an unfinished shrink, so the two tweens do not act on the scale at
        // the same time.
        iTween.Stop(gameObject);
        iTween.ScaleTo(gameObject, iTween.Hash("x", _orgScale.x, "y", _orgScale.y,
                        "z",  _orgScale.z, "time", duringTime));
    }
    #endregion
}
