/*
 * Runs coin and ad-removal purchases through the StoreKit and Android billing events, and turns
 * Tapjoy offer-wall points into coins. A tap arrives in clickedIcon, which resets the retry count
 * and calls purchaseProduct. That locks finger input and shows purchaseBlockPage until a success,
 * failure or cancel callback undoes both. A success maps the product id to its index in
 * CurrentPlatformSetting.productIds and grants coins or ad removal; a failure re-requests the same
 * product a platform-dependent number of times before the can't-connect pop-up. Static listeners
 * are attached once in Awake and detached when ItemPageController raises changeScene.
 */
using UnityEngine;

public class PurchaseManager : MonoBehaviour {

    public delegate void PurchaseReturnEventHandler(string result);
    /// <summary>
    /// Raised with "purchaseSuccessful" after a recognised purchase, or with the error text when a
    /// purchase finally fails or is cancelled.
    /// </summary>
    public event PurchaseReturnEventHandler purchaseReturn;

    public MainSceneController mainSceneController;
    public PopUpManager popUpManager;

    /// <summary>
    /// Retry budget on Android; at 0 the first failure there is final.
    /// </summary>
    private int androidRetryConnectTimes = 0;

    /// <summary>
    /// Retries used for the current purchase; purchaseStart resets it, and purchaseFailed counts it
    /// against the platform budget.
    /// </summary>
    private int _retryInAppCount = 0;

    public int pointToCoinsRatio = 1;

    /// <summary>
    /// At 3, a failing iPhone or iPad purchase is retried three times, which makes four requests in
    /// all, before the failure is shown.
    /// </summary>
    private int iOSRetryConnectTimes = 3;

    private int _storeKitTimeOutCount = 0;

    public static float storeKitTimeLimit = 5;

    /// <summary>
    /// storeKitTimeOut resends the request until its call count reaches this value; at 3, calls one
    /// and two resend and the third reports a failure.
    /// </summary>
    public static float storeKitTimeOutCountMax = 3;

    /// <summary>
    /// Kept so that retries and timeout resends request the same product.
    /// </summary>
    private int _currentProductIndex;

    public GameObject purchaseBlockPage;

    private bool _isInit = false;

    public void clickedIcon(PurchaseBtn pb) {
        // Runs for every button, so each new purchase starts with a retry count of zero.
        purchaseStart();
        switch (pb) {
            case PurchaseBtn.Product0:
                purchaseProduct(0);
                break;
            case PurchaseBtn.Product1:
                purchaseProduct(1);
                break;
            case PurchaseBtn.Product2:
                purchaseProduct(2);
                break;
            case PurchaseBtn.Product3:
                purchaseProduct(3);
                break;
            case PurchaseBtn.Tapjoy:
                showTapjoyOffers();
                break;
            case PurchaseBtn.adRemove:
                // The ad-removal product is index 4, bought after the scene state switches to
                // BuyAd; Product0 to Product3 map to indexes 0 to 3.
                mainSceneController.ChangeMainSceneState(MainSceneState.BuyAd);
                purchaseProduct(4);
                break;
            case PurchaseBtn.Cancel:
                FlurryController.LogEvent("Main Scene - close purchase window");
                popUpManager.popUpDisplay(PopUpDialogType.HideAll);
                mainSceneController.changeBackToPreviousState();
                break;
            default:
                break;
        }
    }

    private void Awake() {

        if (!_isInit) {
            initStoreKit();
            initTapJoy();
            registerChangeSceneListeners();

            switchBlocker(false);
            _isInit = true;
        }
    }

    #region storeKit / playStore function

    private void initStoreKit() {
        StoreKitManager.purchaseSuccessful += new StoreKitManager.ProductPurchasedEventHandler(purchaseSuccessful);
        StoreKitManager.purchaseFailed += new StoreKitManager.StoreKitErrorEventHandler(purchaseFailed);
        StoreKitManager.purchaseCancelled += new StoreKitManager.StoreKitErrorEventHandler(purchaseCancelled);

        IABAndroidManager.purchaseSucceededEvent += new IABAndroidManager.IABAndroidPurchaseDelegate(purchaseSuccessful_android);
        IABAndroidManager.purchaseFailedEvent += new IABAndroidManager.IABAndroidErrorDelegate(purchaseFailed_android);
        IABAndroidManager.purchaseCancelledEvent += new IABAndroidManager.IABAndroidEmptyDelegate(purchaseCancelled_android);
    }

    private void removeStoreKitListener() {
        // Removal works because a new delegate for the same method and instance compares equal to
        // the one that was added.
        StoreKitManager.purchaseSuccessful -= new StoreKitManager.ProductPurchasedEventHandler(purchaseSuccessful);
        StoreKitManager.purchaseFailed -= new StoreKitManager.StoreKitErrorEventHandler(purchaseFailed);
        StoreKitManager.purchaseCancelled -= new StoreKitManager.StoreKitErrorEventHandler(purchaseCancelled);

        IABAndroidManager.purchaseSucceededEvent -= new IABAndroidManager.IABAndroidPurchaseDelegate(purchaseSuccessful_android);
        IABAndroidManager.purchaseFailedEvent -= new IABAndroidManager.IABAndroidErrorDelegate(purchaseFailed_android);
        IABAndroidManager.purchaseCancelledEvent -= new IABAndroidManager.IABAndroidEmptyDelegate(purchaseCancelled_android);
    }

    private void purchaseSuccessful_android(string productIdentifier) {
        // Android reports only the product id, so an empty receipt and a quantity of 1 let the
        // shared handler serve both stores.
        purchaseSuccessful(productIdentifier, string.Empty, 1);
    }

    private void purchaseFailed_android(string msg) {
        purchaseFailed(msg);
    }

    private void purchaseCancelled_android() {
        purchaseCancelled(string.Empty);
    }

    private void purchaseSuccessful(string productIdentifier, string receipt, int quantity) {
        // A callback has arrived, so any pending timeout resend is cancelled.
        CancelInvoke("storeKitTimeOut");

        int index = -1;
        // Linear search for the returned id. The first match wins, and an unmatched id leaves
        // index at -1 and is only logged.
        for (int i = 0; i < CurrentPlatformSetting.productIds.Length; i++) {
            if (CurrentPlatformSetting.productIds[i] == productIdentifier) {
                Debug.Log(CurrentPlatformSetting.productIds[i]);
                index = i;
                break;
            }
        }

        if (index == -1) {
            Debug.Log("Wrong product ID recieved: " + productIdentifier);
        } else {
            // The index picks the price key for GameController.inAppPurchaseInfo, so a match at
            // productIds[2] becomes buyCoins("4.99"). Index 4 is ad removal, after which the scene
            // returns to its earlier state.
            switch (index) {
                case 0:
                    buyCoins("0.99");
                    break;
                case 1:
                    buyCoins("3.99");
                    break;
                case 2:
                    buyCoins("4.99");
                    break;
                case 3:
                    buyCoins("9.99");
                    break;
                case 4:
                    buyAd();
                    mainSceneController.changeBackToPreviousState();
                    break;
                default:
                    break;
            }
            if (purchaseReturn != null)
                purchaseReturn("purchaseSuccessful");
            FlurryController.LogEvent("In App Purchase - Buy product " + index);

            // Undoes what purchaseProduct set up, giving input back and hiding the blocker.
            switchFingerManager(true);
            switchBlocker(false);
            Debug.Log("purchaseSuccessful: " + index);
        }
    }

    private void purchaseFailed(string error) {
        int retryTimes = 1;
        if (CurrentPlatformSetting.getCurrentPlatform() == Platform.IPhone || CurrentPlatformSetting.getCurrentPlatform() == Platform.IPad) {
            retryTimes = iOSRetryConnectTimes;
        } else if (CurrentPlatformSetting.getCurrentPlatform() == Platform.Android) {
            retryTimes = androidRetryConnectTimes;
        }

        // A retry goes back through purchaseProduct with the remembered index, which keeps input
        // locked and the blocker shown.
        if (_retryInAppCount < retryTimes) {
            _retryInAppCount++;
            purchaseProduct(_currentProductIndex);
        } else {
            CancelInvoke("storeKitTimeOut");
            if (purchaseReturn != null)
                purchaseReturn(error);
            switchFingerManager(true);
            switchBlocker(false);
            popUpManager.popUpDisplay(PopUpDialogType.PopUp, PopUpType.CantConnect);
            mainSceneController.ChangeMainSceneState(MainSceneState.PopUp);
            FlurryController.LogEvent("In App Purchase - Fail in App Purchase");
            Debug.Log("purchaseFailed: " + error);
        }
    }

    private void purchaseCancelled(string error) {
        // Cancellation is never retried; it ends the purchase with the same can't-connect pop-up
        // as a final failure.
        CancelInvoke("storeKitTimeOut");
        Debug.Log("purchase cancel error " + error);
        if (purchaseReturn != null)
            purchaseReturn(error);
        switchFingerManager(true);
        switchBlocker(false);
        popUpManager.popUpDisplay(PopUpDialogType.PopUp, PopUpType.CantConnect);
        mainSceneController.ChangeMainSceneState(MainSceneState.PopUp);
        FlurryController.LogEvent("In App Purchase - Exit in App Purchase");
        Debug.Log("purchaseFailed: " + error);
    }

    private void storeKitTimeOut() {
        // Counts resends separately from retries. Reaching storeKitTimeOutCountMax hands over to
        // purchaseFailed, which may retry through purchaseProduct and so reset this count.
        _storeKitTimeOutCount++;
        if (_storeKitTimeOutCount >= storeKitTimeOutCountMax) {
            purchaseFailed("In-app purchase time out");
        } else {
            Debug.Log("Purchase attempt " + _storeKitTimeOutCount);
            // Resends directly rather than through purchaseProduct, so the timeout count is not
            // reset.
            StoreKitController.purchaseProduct(CurrentPlatformSetting.productIds[_currentProductIndex], 1);
        }
    }

    #endregion

    public bool canMakePayments() {
        StoreKitController.canMakePayments();
        return StoreKitController.CanMakePayments;
    }

    public void purchaseStart() {
        _retryInAppCount = 0;
    }

    public void purchaseProduct(int index) {
        // When payments are unavailable, input is unlocked and nothing is requested or shown.
        if (canMakePayments()) {
            // Input is locked and the blocker shown before the request, so the player cannot start
            // a second purchase while one is pending.
            switchFingerManager(false);
            switchBlocker(true);
            _storeKitTimeOutCount = 0;
            _currentProductIndex = index;
            // index must be a valid position in CurrentPlatformSetting.productIds; the buttons use
            // 0 to 4.
            Debug.Log(CurrentPlatformSetting.productIds[index]);
            StoreKitController.purchaseProduct(CurrentPlatformSetting.productIds[index], 1);
            CancelInvoke("storeKitTimeOut");
            FlurryController.LogEvent("In App Purchase - Enter in App Purchase");
            Debug.Log("Purchase attempt " + _storeKitTimeOutCount);
        } else {
            Debug.LogWarning("Can Make Payment: false");
            switchFingerManager(true);
        }
    }

    public void buyCoins(string price) {
        // The price string is the lookup key for the coin amount. Any coin purchase also removes
        // ads when they have not been bought yet.
        addCoins(GameController.inAppPurchaseInfo[price]);
        if (!GameController.currentSaveData.isboughtAD)
            buyAd();
    }

    public void buyAd() {
        GameController.buyAd();
    }


    #region switch blocker

    public void switchFingerManager(bool isOn) {
        mainSceneController.screenFingerManagerState(isOn);
        mainSceneController.uiFingerManagerState(isOn);
    }

    public void switchBlocker(bool isOn) {
        purchaseBlockPage.SetActiveRecursively(isOn);
    }

    #endregion

    #region tapjoy function

    public void initTapJoy() {
        TapjoyManager.tapPointsReceived += new TapjoyManager.TapjoyIntEventHandler(tapPointsReceived);
        TapjoyManager.receiveTapPointsFailed += new TapjoyManager.TapjoyErrorEventHandler(receiveTapPointsFailed);

        TapjoyAndroidManager.getUpdatePointsEvent += new System.Action<int>(tapPointsReceived_android);
        TapjoyAndroidManager.getUpdatePointsFailedEvent += new TapjoyAndroidManager.TapjoyAndroidErrorDelegate(receiveTapPointsFailed_android);

        // Polls the Tapjoy balance first after 5 seconds, then every 10 seconds.
        InvokeRepeating("checkTapjoyPoint", 5, 10);
    }

    public void removeTapjoyListener() {
        TapjoyManager.tapPointsReceived -= new TapjoyManager.TapjoyIntEventHandler(tapPointsReceived);
        TapjoyManager.receiveTapPointsFailed -= new TapjoyManager.TapjoyErrorEventHandler(receiveTapPointsFailed);

        TapjoyAndroidManager.getUpdatePointsEvent -= new System.Action<int>(tapPointsReceived_android);
        TapjoyAndroidManager.getUpdatePointsFailedEvent -= new TapjoyAndroidManager.TapjoyAndroidErrorDelegate(receiveTapPointsFailed_android);
    }

    public void showTapjoyOffers() {
        TapjoyController.showOffers();
        FlurryController.LogEvent("TapJoy - Enter TapJoy Downlaod Page");
    }

    private void checkTapjoyPoint() {
        TapjoyController.getTapPoints();
    }

    public static void completeTapjoyAction(string actionID) {
        Debug.Log("completeTapjoyAction: " + actionID);
        TapjoyController.actionComplete(actionID);
    }

    private void tapPointsReceived(int count) {
        Debug.Log("tapPointsReceived: " + count);
        // Zero or negative counts are ignored, so a poll with no new points shows no pop-up.
        if (count > 0)
            resolveTapjoy(count);
    }


    private void receiveTapPointsFailed() {
        Debug.LogWarning("receiveTapPointsFailed");
    }

    private void tapPointsReceived_android(int count) {
        tapPointsReceived(count);
    }

    private void receiveTapPointsFailed_android(string error) {
        Debug.Log("recieve Tapjoy android");
        receiveTapPointsFailed();
    }

    private void resolveTapjoy(int tapjoyPoint) {
        // Coins are granted first, then exactly the converted points are spent so that the next
        // poll does not convert them again.
        addCoins(tapjoyPoint * pointToCoinsRatio);
        TapjoyController.spendTapPoints(tapjoyPoint);
    }

    #endregion


    public void addCoins(int amount) {
        Debug.Log("addCoins: " + amount);

        // Serves both store purchases and Tapjoy rewards: the amount goes to
        // GameController.setCoins, and the same Tapjoy pop-up and log event follow either way.
        GameController.setCoins(amount);
        mainSceneController.updateCoinDisplay();

        popUpManager.popUpDisplay(PopUpDialogType.PopUp, PopUpType.Tapjoy, amount);
        mainSceneController.ChangeMainSceneState(MainSceneState.PopUp);
        FlurryController.LogEvent("TapJoy - Success TapJoy Downlaod");
    }

    #region parent stage / page change listener

    void registerChangeSceneListeners() {
        ItemPageController.changeScene += new ItemPageController.ChangeScene_EventHandler(changeScene);
    }

    void removeChangeSceneListener() {
        ItemPageController.changeScene -= new ItemPageController.ChangeScene_EventHandler(changeScene);
    }

    void changeScene() {
        // Detaches every static listener on a scene change, so the store and Tapjoy managers no
        // longer call into this instance.
        endListener();
    }

    void endListener() {
        removeStoreKitListener();
        removeTapjoyListener();
        removeChangeSceneListener();
    }

    #endregion
}
