/*
 * Runs an item-picking page where a paged grid of magic item icons feeds a small row of selection
 * slots, and a confirm button starts the show. Start builds state in a fixed order: slot array,
 * page count, texture lookup, grid icons, slot icons, tween settings, page buttons, then empty
 * slot data. The clickedItemIcon overloads take a grid or slot tap, edit selectItem and the
 * running total, then refresh the confirm button and price text. Confirming hands the filled slots
 * to GameController, charges coins in the free edition and switches to ShowStage.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ItemPageController : MonoBehaviour {
	public delegate void ChangeScene_EventHandler();
	/// <summary>
	/// Raised by toShow just before the selected items are handed on; the null check there covers
	/// the case with no subscribers.
	/// </summary>
	public static event ChangeScene_EventHandler changeScene;
	
	public MainSceneController mainSceneController;
	public GameObject[] itemIcon;
	public Texture[] iconTexture;
	public GameObject[] selectedIcon;
	
	public SelectItem[] selectItem;
	/// <summary>
	/// Running sum of the prices in filled slots, added to on each fill and reduced on each removal
	/// rather than recomputed.
	/// </summary>
	public int totalSelectedItemPice=0;
	public TextMesh totalCostText;
	public GameObject confirmBtn;
	public Renderer confirmBtnRenderer;
	public GameObject nextPageBtn;
	public GameObject prevPageBtn;
	
	private int currentPage = 0;
	private int noOfMagicItemPage;
	public string textureName="UI_btn_confirm_";
	/// <summary>
	/// Maps texture asset names, such as UI_item_ plus an item name, to textures; every lookup here
	/// uses the indexer, so a missing name throws.
	/// </summary>
	public Dictionary<string, Texture> itemIconTexture=new Dictionary<string, Texture>();
	
	private int numOfMagicItem;
	
	public GameObject tapToRemove;
	
	private Hashtable _scaleHash;
	private Hashtable _orgScaleHash;
	public iTween.LoopType loopType=iTween.LoopType.pingPong;
	public Vector3 scaleOffsetMultifier=new Vector3(1.2f, 1.2f, 1.2f);
	public float scaleTime=0.5f;
	
	private Vector3 _originalScale;
	
	/// <summary>
	/// Order matters: resetSelectItemData needs the array from init and the textures from
	/// initIconTexture, and initIconForBtn needs numOfMagicItem from initData.
	/// </summary>
	void Start () {
		init();
		initData();
		initIconTexture();
		initIconForBtn();
		initSelectBtn();
		
		initBtnData();
		
		currentActiveIcon();
		
		resetSelectItemData();
	}
	
	private void initBtnData(){
		// The resting scale is read once; both tween targets come from it, e.g. (1,1,1) pulses to
		// (1.2,1.2,1.2) over 0.5 s, and ignoretimescale keeps them running while Time.timeScale is
		// 0.
		_originalScale=confirmBtn.transform.localScale;
		
		_orgScaleHash=iTween.Hash("x", _originalScale.x ,"y", _originalScale.y ,"z", _originalScale.z,
			"time", scaleTime,
			"ignoretimescale", true);
		
		
		_scaleHash=iTween.Hash("x", _originalScale.x*scaleOffsetMultifier.x ,"y", _originalScale.y*scaleOffsetMultifier.y ,"z", _originalScale.z*scaleOffsetMultifier.z,
			"time", scaleTime,
			"looptype", loopType,
			"ignoretimescale", true);
	}
	
	private void init(){
		// Slot data is sized one to one with the slot icons; resetSelectItemData later gives each
		// entry its empty values.
		selectItem=new SelectItem[selectedIcon.Length];
		
		confirmBtnRenderer=confirmBtn.GetComponent<Renderer>();
		
		setTapToRemove(false);
	}
	
	private void initData(){
		numOfMagicItem=GameController.magicItemComponent.magicItem.Length;
		int itemIconNumInOnePage=itemIcon.Length;

		// E.g. 10 items with 4 icons per page gives ceil(2.5) = 3 pages, the last showing two
		// icons.
		noOfMagicItemPage=Mathf.CeilToInt((float)numOfMagicItem/itemIconNumInOnePage);
	}
	private void initIconTexture(){
		for (int i=0; i<iconTexture.Length; i++) {
			// Dictionary.Add throws on a repeated key, so texture names must be unique.
			itemIconTexture.Add(iconTexture[i].name, iconTexture[i]);
		}
	}
	private void initIconForBtn(){
		for (int i=0; i<itemIcon.Length; i++) {
			ItemIcon ic=itemIcon[i].GetComponent<ItemIcon>();
			ic.passRef(this);
			
			// Maps a grid position to an item index: page 2 with 4 icons and i = 1 gives item 9;
			// positions past the last item are hidden.
			int ind=i+(currentPage*itemIcon.Length);
			if(ind<numOfMagicItem){
				itemIcon[i].SetActiveRecursively(true);
				
				MagicItem mi=GameController.magicItemComponent.magicItem[ind];
				
				string texture="UI_item_"+mi.itemName;
				
				ic.itemTexture.material.mainTexture=itemIconTexture[texture];
				
				// Prices show only in the free edition; the paid edition blanks the label.
				if(CurrentPlatformSetting.currentAppPricing==AppPricing.FreeApp){
					ic.itemPrice.text=mi.itemPrice.ToString();
				}else{
					
					ic.itemPrice.text=string.Empty;
				}
				ic.itemName=mi.itemName;
			}else{
				
				itemIcon[i].SetActiveRecursively(false);
			}
		}
	}
	
	private void initSelectBtn(){
		for (int i=0; i<selectedIcon.Length; i++) {
			ItemIcon ic=selectedIcon[i].GetComponent<ItemIcon>();
			ic.passRef(this);
		}
	}
	
	private void resetSelectItemData(){
		for (int i=0; i<selectItem.Length; i++) {
			selectItem[i]=new SelectItem();
			selectItem[i].itemName=string.Empty;
			selectItem[i].itemPrice=0;
			
			ItemIcon ic=selectedIcon[i].GetComponent<ItemIcon>();
			ic.itemTexture.material.mainTexture=itemIconTexture["UI_item_empty"];
			
			ic.itemPrice.text=string.Empty;
		}
		totalCostText.text="0";
	}
	
	public void clickedItemIcon(string itemName){
		clickedItemIcon(itemName, false, 0);
	}
	
	public void clickedItemIcon(string itemName, int selectBtn){
		clickedItemIcon(itemName, true, selectBtn);
	}
	
	public void clickedItemIcon(string itemName, bool isSelectIcon, int selectBtn){
		if(!isSelectIcon){
			// Each empty slot is tested in turn, but once the item is placed canClickBtn finds it
			// and refuses, so a tap fills only the lowest empty slot; e.g. [A, empty, empty] plus
			// B gives [A, B, empty]. A duplicate or full slots change nothing.
			for(int i=0; i<selectItem.Length; i++){
				if(selectItem[i].itemName==string.Empty){
					
					if(canClickBtn(itemName)){
						ItemIcon ic=selectedIcon[i].GetComponent<ItemIcon>();
						
						
						string name=GameController.magicItemInfo[itemName].itemName;
						string texture="UI_item_"+name;
						int price=GameController.magicItemInfo[itemName].itemPrice;
						

						
						ic.itemTexture.material.mainTexture=itemIconTexture[texture];
						
						if(CurrentPlatformSetting.currentAppPricing==AppPricing.FreeApp){
							ic.itemPrice.text=price.ToString();
						}else{
							
							ic.itemPrice.text=string.Empty;
						}
						ic.itemName=itemName;
						
						selectItem[i].itemName=GameController.magicItemInfo[itemName].itemName;
						selectItem[i].itemPrice=price;
						
						totalSelectedItemPice+=selectItem[i].itemPrice;
					}
				}
			}
		}else{
			for(int i=0; i<selectItem.Length; i++){
				// Only the slot matching selectBtn is touched; an index outside the slots does
				// nothing.
				if(i==selectBtn){
					
					// Removing slot 0 while slot 1 is filled moves slot 1 down so filled slots
					// stay in front; this reads selectItem[1], so it needs at least two slots.
					// E.g. [A 5, B 3], total 8, tap slot 0 gives [B 3, empty], total 3.
					if(i==0 && selectItem[1].itemName!=string.Empty){
						ItemIcon ic=selectedIcon[0].GetComponent<ItemIcon>();
						ItemIcon ic2=selectedIcon[1].GetComponent<ItemIcon>();
						
						ic.itemTexture.material.mainTexture=ic2.itemTexture.material.mainTexture;
						ic.itemName=ic2.itemName;
						ic.itemPrice.text=ic2.itemPrice.text;
						totalSelectedItemPice-=selectItem[0].itemPrice;

						selectItem[0].itemName=selectItem[1].itemName;
						selectItem[0].itemPrice=selectItem[1].itemPrice;
						
						ic2.itemTexture.material.mainTexture=itemIconTexture["UI_item_empty"];
						
						ic2.itemName=string.Empty;
						
						ic2.itemPrice.text=string.Empty;
						
						
						selectItem[1].itemName=string.Empty;
						selectItem[1].itemPrice=0;
					}else{
						
						ItemIcon ic=selectedIcon[selectBtn].GetComponent<ItemIcon>();
						ic.itemTexture.material.mainTexture=itemIconTexture["UI_item_empty"];
						totalSelectedItemPice-=selectItem[selectBtn].itemPrice;
						
						ic.itemName=string.Empty;
						
						ic.itemPrice.text=string.Empty;
						selectItem[selectBtn].itemName=string.Empty;
						selectItem[selectBtn].itemPrice=0;
					}
					
				}
			}
		}
		
		// Both paths end here so the confirm button and the total follow the slots after every
		// tap.
		checkOKBtn();
		updateDisplayPrice();
	}
	
	private bool canClickBtn(string itemName){
		bool canClick=true;
		for(int i=0; i<selectItem.Length; i++){
			
			if(selectItem[i].itemName==itemName)
				canClick=false;
		}
		return canClick;
	}
	
	private void checkOKBtn(){
		int tex=0;
		
		// The confirm texture key is textureName plus 2 when any slot is filled and plus 1 when
		// none is, e.g. UI_btn_confirm_2; the tap-to-remove hint shows only in the first case.
		if(canClickOKBtn()){
			tex=2;
			okBtnState(true);
			setTapToRemove(true);
		}else{
			tex=1;
			okBtnState(false);
			setTapToRemove(false);
		}

		confirmBtnRenderer.material.mainTexture=itemIconTexture[textureName+tex];
	}
	
	private void okBtnState(bool isOn){
		if(isOn){
			// Stopping the running ScaleTo first keeps a pulse and a shrink-back from stacking; on
			// starts the looping pulse, off returns to the stored scale.
			iTween.Stop(confirmBtn, "ScaleTo");
			iTween.ScaleTo( confirmBtn, _scaleHash);
			
		}else{
			iTween.Stop(confirmBtn, "ScaleTo");
			iTween.ScaleTo( confirmBtn, _orgScaleHash);
		}
		
	}
	
	private void setTapToRemove(bool isOn){
		tapToRemove.SetActiveRecursively(isOn);
	}
	
	private bool canClickOKBtn(){
		bool canClick=false;
		for(int i=0; i<selectItem.Length; i++){
			// Returns at the first filled slot, so true means at least one item is chosen.
			if(selectItem[i].itemName!=string.Empty){
				canClick=true;
				return canClick;
			}
		}
		return canClick;
	}
	
	private void updateDisplayPrice(){
		// In the paid edition the total text stays at the 0 set on reset.
		if(CurrentPlatformSetting.currentAppPricing==AppPricing.FreeApp)
			totalCostText.text=totalSelectedItemPice.ToString();
	}
	
	public void clickedConfirm(){
		// The paid edition never compares against owned coins.
		if(GameController.ownedCoin < totalSelectedItemPice && CurrentPlatformSetting.currentAppPricing==AppPricing.FreeApp){
			
			FlurryController.LogEvent("Item Page - not enough money to show");
			
			mainSceneController.ChangeMainSceneState(MainSceneState.Warning);
		}else{
			toShow();
		}
	}
	public void toShow(){
		// Nothing happens with all slots empty; the items are handed on before payTheMoney charges
		// the total and the scene changes.
		if(canClickOKBtn()){
			
			if(changeScene!=null){
				changeScene();
			}
			
			passSelectedItemToGameController();
			payTheMoney();
			GameController.haveMagicShow();
			

			
			GameController.changeGameScene(GameScene.ShowStage);
		}
	}

	private void payTheMoney(){
		if(CurrentPlatformSetting.currentAppPricing==AppPricing.FreeApp){
			// The negated total is passed, e.g. a total of 8 gives setCoins(-8), then the coin
			// display is refreshed.
			GameController.setCoins(-totalSelectedItemPice);
			
			mainSceneController.updateCoinDisplay();
		}
	}
	
	private void passSelectedItemToGameController(){
		if(canClickOKBtn()){
			
			for(int i=0; i<selectItem.Length; i++){
				
				if(selectItem[i].itemName!=string.Empty){
					// Filled slots are passed in slot order, skipping empty ones.
					GameController.selectedShow(selectItem[i].itemName);
				}
			}
		}
	}
	private void currentActiveIcon(){

		// Next is hidden on the last page and Previous on the first; with 3 pages, page 0 shows
		// only Next and page 2 only Previous.
		if(currentPage==noOfMagicItemPage-1){
			nextPageBtn.SetActiveRecursively(false);
		}else{
			nextPageBtn.SetActiveRecursively(true);
		}
		
		if(currentPage>0){
			prevPageBtn.SetActiveRecursively(true);
		}else{
			prevPageBtn.SetActiveRecursively(false);
		}
	}
	
	public void clickedNextPage() {
		// The index is not clamped here; it stays in range because currentActiveIcon hides the
		// button at each end.
		currentPage++;
		currentActiveIcon();
		initIconForBtn();
	}
	
	public void clickedPreviousPage() {
		currentPage--;
		currentActiveIcon();
		initIconForBtn();
	}
}
