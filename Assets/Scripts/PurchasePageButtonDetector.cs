/*
 * Purchase-page button that forwards each touch begin to PurchaseManager.clickedIcon with its
 * purchaseBtn value; touch end, cancel and move do nothing. The Tapjoy button stays visible only
 * when ComponentController.IsOn_OfferWall is set. pressed and handsUp scale the button relative to
 * the size captured in init, as the other button detectors do.
 */
using UnityEngine;

public class PurchasePageButtonDetector : GUI3D {

    public PurchaseManager purchaseManager;

    //not reusable
	public PurchaseBtn purchaseBtn;

    private Vector3 _orgScale;

    public float ScaleRatio = 0.85f;

    public float duringTime = 0.5f;

    #region Public Methond
    #endregion

    #region private function

    void Start() {
        initListener();
        init();
    }

    void initListener() {
        registerChangeSceneListeners();
    }

    void init() {
        _orgScale = gameObject.transform.localScale;

        if (purchaseBtn == PurchaseBtn.Tapjoy) {
            // Only the Tapjoy button is checked; every other button keeps its active state.
            if (ComponentController.IsOn_OfferWall)
                gameObject.SetActiveRecursively(true);
            else
                gameObject.SetActiveRecursively(false);
        }
    }

    void FingerBegin() {
        beginAction();
    }

    void beginAction() {
        purchaseManager.clickedIcon(purchaseBtn);
    }

    void FingerMove(FingerTouch fingerTouch) {
        movementAction(fingerTouch);
    }

    void movementAction(FingerTouch fingerTouch) {
    }

    void FingerEnd(FingerTouch fingerTouch) {
        touchEndAction();
    }

    void touchEndAction() {


    }

    void FingerCancel() {
        touchCancelAction();
    }

    void touchCancelAction() {

    }

    #region parent stage / page change listener

    void registerChangeSceneListeners() {
        // The static changeScene event would otherwise keep calling into this object after the
        // scene changes, so it unsubscribes itself there.
        ItemPageController.changeScene += new ItemPageController.ChangeScene_EventHandler(changeScene);
    }

    void removeChangeSceneListener() {
        ItemPageController.changeScene -= new ItemPageController.ChangeScene_EventHandler(changeScene);
    }

    void changeScene() {
        endListener();
    }


    void endListener() {
        removeChangeSceneListener();
    }

    #endregion

    void pressed() {
        // Shrinks to ScaleRatio of _orgScale over duringTime, so 0.85 of 1 gives 0.85, and plays
        // the click sound.
        iTween.ScaleTo(gameObject, iTween.Hash("x", _orgScale.x * ScaleRatio, "y", _orgScale.y * ScaleRatio,
                            "z", _orgScale.z * ScaleRatio, "time", duringTime));
        AudioController.PlayOneShot(AudioClipRef.btnClick);
    }

    void handsUp() {
        iTween.Stop(gameObject);
        iTween.ScaleTo(gameObject, iTween.Hash("x", _orgScale.x, "y", _orgScale.y, 
                        "z", _orgScale.z, "time", duringTime));
    }

    #endregion
}
