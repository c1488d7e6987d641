/*
 * Runs the stage scene. Curtain taps first count down timeOfOpenStage, each playing a sound, and
 * the next tap opens the curtain and plays an animation chosen for the selected items. A coroutine
 * waits out the animation, closes the curtain, waits finishTime and returns to the main scene. The
 * option pop-up freezes time and sound until Resume.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StageController : MonoBehaviour {

    #region public variable

    private AnimationController _animationController;

    public CurtainController curtainController;

    public GameObject curtainObj;

    public Vector3 curtainHidePos;
    public GameObject tapText;

    private bool _canOpenCurtain;

    public GameObject popUpScreen;

    /// <summary>
    /// Stops the option pop-up from opening twice and keeps OnApplicationPause from resuming sound
    /// under it.
    /// </summary>
    private bool _isPopUp;

    public int timeOfOpenStage = 1;

    public float movementDuringTime = 1.5f;

    private float finishTime = 2;

    private List<string> selectedItem = new List<string>();

    #endregion

    #region Public Methond

    public void clickedBtn(StageBtn sb) {
        switch (sb) {
            case StageBtn.Curtain:
                if (_canOpenCurtain)
                    clickedCurtain();
                break;
            case StageBtn.Option:
                if (!_isPopUp)
                    toPopUpScreen();
                break;
            case StageBtn.Exit:
                toMainScene();
                break;
            case StageBtn.Resume:
                returnPopUpScreen();
                break;
            default:
                break;
        }
    }

    public void clickedCurtain() {
        int SEIndex = 0;
        // At 2, the first tap plays sound 1, the second plays sound 0, and the third opens the
        // curtain; the default of 1 needs two taps.
        if (timeOfOpenStage != 0) {
            if (timeOfOpenStage % 2 == 1)   SEIndex = 0;
            else                            SEIndex = 1;
            AudioController.PlayOneShot(SEIndex);
            timeOfOpenStage--;
        } else {
            openCurtain();
            tapText.SetActiveRecursively(false);
            _canOpenCurtain = false;
        }
    }

    public void openCurtain() {
        startShowTime();
        curtainController.openCurtain();
    }

    public void closeCurtain() {
        tapText.SetActiveRecursively(false);
        curtainController.closeCurtain();
    }

    public void startShowTime() {
        string showName = checkShowName();
        _animationController.playAnimation(showName, true);
        StartCoroutine("checkCloseCurtain", showName);
    }

    public string checkShowName() {
        string selectedItemName = string.Empty;
        selectedItem = GameController.checkSelectedItem();
        // Expects at least one selected item. Names are joined with underscores, so ["a","b"]
        // becomes "a_b", the key into GameController.magicComboInfo.
        selectedItemName = selectedItem[0];
        if(selectedItem.Count != 1) {
            for (int i = 1; i < selectedItem.Count; i++) {
                selectedItemName = selectedItemName + "_" + selectedItem[i];
            }
        }
        Debug.Log(selectedItemName);
        FlurryController.LogEvent("Stage - " + selectedItemName);

        MagicComboAnimation[] magicCombo = GameController.magicComboInfo[selectedItemName].magicComboAnimation;
        int tempQuantity = magicCombo.Length;
        // Random.Range with ints excludes the upper bound, so any clip index from 0 to Length - 1
        // can be picked.
        int tempIndex = Random.Range(0, tempQuantity);
        return magicCombo[tempIndex].animationClip;
    }

    public IEnumerator checkCloseCurtain(string showName) {
        int animationLength = GameController.getAnimationLength(showName);
        // Uses float math, so a length of 135 gives (135 - 45) / 30 = 3 seconds before the curtain
        // closes.
        float animationYield = (animationLength - 45f)/30f;
        yield return new WaitForSeconds(animationYield);
        closeCurtain();
        yield return new WaitForSeconds(finishTime);
        toMainScene();
    }

    public void toPopUpScreen() {
        _isPopUp = true;
        // A zero time scale also holds the WaitForSeconds in checkCloseCurtain until Resume.
        Time.timeScale = 0;
        AudioController.PauseSoundEff();
        popUpScreen.SetActiveRecursively(true);
    }

    public void returnPopUpScreen() {
        _isPopUp = false;
        popUpScreen.SetActiveRecursively(false);
        Time.timeScale = 1;
        AudioController.PlaySoundEff();
    }

    public void toMainScene() {
        // Restores the time scale to 1 and hides the pop-up first, so the main scene does not
        // start paused.
        returnPopUpScreen();
        AudioController.StopSoundEff();
        GameController.resetShow();
        GameController.changeGameScene(GameScene.MainScene);
    }

    #endregion

    #region private function

    void Start() {
        initValue();
        initAnimationController();
        initSoundEff();
    }

    void initAnimationController() {
        _animationController = GameObject.FindWithTag("mainChar").GetComponent<AnimationController>();
    }

    void initSoundEff() {
        AudioController.SetSoundVolume(1.0f);
    }

    void initValue() {
        _canOpenCurtain = true;
        // Also ensures a running time scale and a hidden pop-up when the scene starts, and puts
        // the curtain back at its local origin.
        returnPopUpScreen();
        curtainObj.transform.localPosition = Vector3.zero;
    }




    void OnApplicationPause(bool b) {
        // Sound resumes on return only when the option pop-up is not open, since that pop-up keeps
        // sound paused.
        if (b)    AudioController.PauseSoundEff();
        else if (!_isPopUp)    AudioController.PlaySoundEff();
    }

    #endregion
}
