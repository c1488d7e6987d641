/*
 * Builds the starting SaveData for a new or reset player: coins depend on the app's pricing, the
 * first-visit flags are set, counters are zeroed and all three timestamps take the current local
 * time.
 */
using UnityEngine;

public class DefaultSaveData : MonoBehaviour {

    #region Private Method
    #endregion

    #region Public Method

    public static SaveData ResetSaveData() {

        SaveData tempSaveData = new SaveData();
        // Free builds start with 200 coins and paid builds with 500; any other pricing leaves
        // coins at 0.
        if (CurrentPlatformSetting.currentAppPricing == AppPricing.FreeApp)
            tempSaveData.coins = 200;
        else if (CurrentPlatformSetting.currentAppPricing == AppPricing.PayApp)
            tempSaveData.coins = 500;
        tempSaveData.canNotes = true;
        tempSaveData.startCountTime = System.DateTime.Now;
        tempSaveData.lastGetGiftTime = System.DateTime.Now;
        tempSaveData.isboughtAD = false;
        tempSaveData.isFirstGameMode = true;
        tempSaveData.isFirstItemPage = true;
        tempSaveData.playedMagicTimes = 0;
        tempSaveData.comeBackDay = 0;
        tempSaveData.firstTimeGame = System.DateTime.Now;
        tempSaveData.doneDailyPlayPerAction = false;
        tempSaveData.doneMagicShowPlayPerAction = false;
        return tempSaveData;
    }

    #endregion
}
