/*
 * Forwards touch begins to StageController.clickedBtn with its stageBtn, playing the button click
 * for every button except the curtain; touch end and cancel do nothing.
 */
using UnityEngine;

public class StageBtnDetector : GUI3D {

	public StageBtn stageBtn;

	public StageController stageController;

    #region private function

    void FingerBegin(FingerTouch fingerTouch) {
        ClickButton();
    }

    void ClickButton() {
        stageController.clickedBtn(stageBtn);

        //prevent curtain sound effect
        if(stageBtn != StageBtn.Curtain) {
            AudioController.PlayOneShot(AudioClipRef.btnClick);
        }
    }

    void FingerEnd(FingerTouch fingerTouch) {
        touchEndAction();
    }

    void touchEndAction() {

    }

    void FingerCancel() {
        if (!Application.isEditor) {

        }
    }
    #endregion
}
