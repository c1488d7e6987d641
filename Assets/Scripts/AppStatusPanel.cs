/*
 * Lays out one AppStatusButton per AppData in a grid of pages under container_btns, and lets a
 * one-finger drag slide between pages. init destroys the old buttons and rebuilds them all,
 * placing each page one panel.localScale.x further right. Update eases the container toward
 * _targetPos while a finger is down, and snaps to a page when it lifts. isVisuallyMoving tells
 * buttons to ignore taps while the container is still sliding.
 */
using UnityEngine;
using System.Collections.Generic;

public class AppStatusPanel : MonoBehaviour
{
	public Transform p_panelButton;
	public Transform container_btns;
	public Transform panel;
	
	[System.NonSerialized]
	public bool isVisuallyMoving;
	
	public int numButtonsPerRow = 3;
	public int numRowsPerPage = 4;
	public float firstRowY;
	public float firstColX;
	public float xOffset;
	public float yOffset;
	
	public float pageLerpSpeed = 10f;
	public float pageFlipSpeed = 6f;
	public float pageDragSensitivity = 0.02f;
	
	
	private float _previousTouchDelta = 0.0f;
	private int _previousTouchCount = 0;
	private Vector3 _targetPos;
	private int _currentPage = 0;
	private int _maxPage;
	
	private List<AppStatusButton> _appStatusButtons = new List<AppStatusButton>();
	
	void Start()
	{
		_targetPos = new Vector3(_currentPage * panel.localScale.x, container_btns.localPosition.y, container_btns.localPosition.z);
	}
	
	public void init(AppData[] appData, Dictionary<AppData, Texture2D> textureMap)
	{
		// With 3 buttons per row and 4 rows, a page holds 12. For i = 14: page 14 / 12 = 1, slot
		// 14 % 12 = 2, row 2 / 3 = 0, column 2 % 3 = 2.
		int numButtonsPerPage = numRowsPerPage * numButtonsPerRow;
		
		int xIndex = 0;					// Actual index, not count
		int yIndex = 0;
		
		int pageNum = 0;
		
		// Index of the last page: 12 buttons per page with 12 apps gives _maxPage 0.
		_maxPage = (appData.Length - 1) / numButtonsPerPage;
		
		// Keeps the page valid when a rebuild has fewer apps. An empty list gives _maxPage (0 - 1)
		// / 12 = 0, since integer division truncates toward zero.
		_currentPage = Mathf.Clamp(_currentPage, 0, _maxPage);					// Set current page index to within max
		
		// showPanel calls init again after each refresh, so the previous buttons are destroyed
		// before new ones are made.
		for(int j = 0; j < _appStatusButtons.Count; j++)
		{
			Destroy(_appStatusButtons[j].gameObject);
		}
		
		_appStatusButtons = new List<AppStatusButton>();
		
		for(int i = 0; i < appData.Length; i++)
		{
			pageNum = i / numButtonsPerPage;
			
			yIndex = (i % numButtonsPerPage) / numButtonsPerRow;
			xIndex = (i % numButtonsPerPage) % numButtonsPerRow;
			
			Transform newPanelButton = Instantiate(p_panelButton) as Transform;
			
			
			newPanelButton.parent = container_btns;
			
			Debug.Log(getOffsetScale());
			
			// Give each button a row and column offset			
			newPanelButton.localPosition = new Vector3(xIndex * xOffset * getOffsetScale() + firstColX * getOffsetScale() + (pageNum * panel.localScale.x), yIndex * yOffset + firstRowY, 0);
			
			AppStatusButton asb = newPanelButton.GetComponent<AppStatusButton>();
			
			_appStatusButtons.Add(asb);
			
			asb.init(this, appData[i]);
			
			// Only apps that already have a map entry get a texture here; others keep the prefab's
			// material.
			if(textureMap.ContainsKey(appData[i]))
			{
				setButtonTexture(i, textureMap[appData[i]]);
			}	
		}
		
	}	
	
	/// <summary>
	/// Indexes follow init's order, so index i is the button for appData[i].
	/// </summary>
	public void setButtonTexture(int index, Texture2D t)
	{
		if(index >= _appStatusButtons.Count)
		{
			Debug.LogWarning("Index out of range: " + index);
			
			return;
		}
		
		Material m = _appStatusButtons[index].renderer.material;	
		
		// Replaces only a button that still shows DefaultThumbnail, so a fetched image is never
		// overwritten.
		if(m.mainTexture == AppStatusPanelController.DefaultThumbnail)
		{
			m.mainTexture = t;
		}
	}
	
	// Touch Scripting

	// Update is called once per frame
	void Update ()
	{
		if(gameObject.active)
		{
			if(Input.touchCount == 1)
			{
				_previousTouchDelta = Input.touches[0].deltaPosition.x;

				// The target moves by finger delta times sensitivity: 50 pixels at 0.02 moves it 1
				// unit; Lerp then eases the container toward it.
				_targetPos = new Vector3(_targetPos.x + Input.touches[0].deltaPosition.x * pageDragSensitivity, 
										 _targetPos.y, 
										 _targetPos.z);
			
				container_btns.localPosition = Vector3.Lerp(container_btns.localPosition, _targetPos, Time.deltaTime * pageLerpSpeed);
			}else if(Input.touchCount == 0){
				
				if(_previousTouchCount == 1)
				{
					// Rounds -x / width to the nearest page. With width 10, x = -14 gives |(-14 -
					// 5) / 10| = 1.9, which is page 1; x = -16 gives 2.1, which is page 2.
					int tempCurrentPage = (int)Mathf.Clamp(Mathf.Abs((container_btns.localPosition.x - panel.localScale.x * 0.5f) / panel.localScale.x), 0, _maxPage);
	
	
					if(tempCurrentPage != _currentPage)
					{
						_currentPage = tempCurrentPage;
					}else{
						// If the drag stayed on the same page, a last-frame delta beyond 1 pixel
						// flips it. A positive delta, the finger moving right, goes back one page.
						if(_previousTouchDelta > 1.0f)
						{
							_currentPage = Mathf.Clamp(_currentPage - 1, 0, _maxPage);
						}else if(_previousTouchDelta < -1.0f){
							_currentPage = Mathf.Clamp(_currentPage + 1, 0, _maxPage);
						}
					}
					
					// Negative because pages sit at positive local x, so the container moves left
					// to show them.
					_targetPos = new Vector3(-_currentPage * panel.localScale.x, _targetPos.y, _targetPos.z);					
				}
				
				_previousTouchDelta = 0.0f;
				
				container_btns.localPosition = Vector3.Lerp(container_btns.localPosition, _targetPos, Time.deltaTime * pageFlipSpeed);
			}
			
			// Within 0.1 units of the target, the container counts as still.
			if(Mathf.Abs(container_btns.localPosition.x - _targetPos.x) < 0.1f)
			{	
				isVisuallyMoving = false;
			}else{
				isVisuallyMoving = true;
			}
			
			// A snap happens only on the frame after a one-finger touch ends; touches with two or
			// more fingers neither drag nor snap.
			_previousTouchCount = Input.touchCount;	
		}
	}
	
	// Narrows the horizontal button spacing on portrait screens of this platform
	private float getOffsetScale()
	{
		float scale = 1.0f;
		
		if(CurrentPlatformSetting.getCurrentPlatform() == Platform.IPhone && Screen.height > Screen.width)
		{
			scale = (float)Screen.width / Screen.height / 0.6666667f;
		}
		
		return scale;
	}
}
