/*
 * Single controller for the app promotion panel. On the first Init, init loads the app list cached
 * in the documents folder and shows the panel with the cached thumbnails. fetchAppData then
 * downloads a fresh list and starts one searchItunesAPI coroutine per app. Each coroutine reads
 * the app's price and artwork URL from the iTunes lookup service, downloads the thumbnail, and
 * rewrites the cache file. When every search has finished, showPanel rebuilds the grid. Later Init
 * calls only show the panel; ShowPanel and ClosePanel toggle the object, exclusive finger input
 * and the events.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AppStatusPanelController : MonoBehaviour
{
	/// <summary>
	/// Static, so shared by all instances. The surviving instance's Awake resets it, so its first
	/// Init loads everything again.
	/// </summary>
	private static bool _IsInited = false;
	
	public string fetchAppDataURL;
	public AppStatusPanel appStatusPanel;
	public DefaultAppDataGenerator defaultAppDataGenerator;
	public FingerManager fingerManager;
	public Texture2D defaultThumbnail;
	public static Texture2D DefaultThumbnail;

	public string searchItunesDataURL = "http://ax.itunes.apple.com/WebObjects/MZStoreServices.woa/wa/wsLookup?id=";
	public string thumbnailNotFoundMsg = "<!--Thumbnail Not Found-->";
	public string defaultAppDataFilePath;
	
	public bool startOnWake = true;
	
	private AppData[] _appData;
	/// <summary>
	/// Keyed by AppData reference, since AppData has no equality override. Entries for the cached
	/// objects stay after fetchAppData replaces _appData, but the new objects do not find them.
	/// </summary>
	private Dictionary<AppData, Texture2D> _appDataThumbnailMaps = new Dictionary<AppData, Texture2D>();
	
	private int _numItunesSearches = 0;

	private bool _isPanelShown = false;
	
	// Use static to flag the panel panel controller
	private static AppStatusPanelController _Instance = null;
	
	public delegate void PanelEvent();
	public static event PanelEvent OnClosePanel;
	public static event PanelEvent OnShowPanel;

	void Awake()
	{
		DefaultThumbnail = defaultThumbnail;
		
		// Extra copies destroy themselves and leave _Instance and the init flag as they are.
		Object[] temp = GameObject.FindObjectsOfType(typeof(AppStatusPanelController));
		
		if(temp.Length > 1)
		{
			Debug.Log("More than 1 App Status Panel Controller, delete self");
			
			GameObject.DestroyImmediate(gameObject);
			return;
		}
		
		_IsInited = false;
		_Instance = this;
	}
	
	void Start ()
	{
		if(startOnWake)
		{
			Init();
		}
	}
	
	/// <summary>
	/// Relies on _Instance, which an Awake must already have set.
	/// </summary>
	public static void Init()
	{
		if(!_IsInited)
		{
			_Instance.init();
			
			_Instance.StartCoroutine(_Instance.fetchAppData());
			
			_IsInited = true;
		}else{
			ShowPanel();
		}
	}
	
	[ContextMenu("Reset App Status Panel Inited")]
	void resetInited()
	{
		// Editor context-menu item; clearing the flag makes the next init write the default list
		// again.
		PlayerPrefs.SetInt("appStatusPanelControllerInited", 0);
	}
	
	private void init()
	{
		// Note: Only once, on the first run
		if(PlayerPrefs.GetInt("appStatusPanelControllerInited", 0) == 0)
		{
			defaultAppDataGenerator.createDefaultAppDataToDocuments();
			PlayerPrefs.SetInt("appStatusPanelControllerInited", 1);
		}

		// The same path is rewritten by searchItunesAPI, so a refreshed list becomes the cache for
		// the next launch.
		_appData = XMLSerializer.DeserializeObject<AppData[]>(SystemUtils.DocumentDirectory() + defaultAppDataFilePath);
		
		// The panel is built before the loop so that the buttons exist when setButtonTexture is
		// called for each index.
		showPanel();
		
		for(int i = 0; i < _appData.Length; i++)
		{
			if(_appData[i].thumbnailData != null && _appData[i].thumbnailData.Length > 0)
			{
				Texture2D t = new Texture2D(114, 114, TextureFormat.ARGB32, false);
				// LoadImage resizes the texture to the stored image, so the initial 114x114 size
				// only applies until it loads.
				t.LoadImage(_appData[i].thumbnailData);

				_appDataThumbnailMaps.Add(_appData[i], t);
			}else{
				_appDataThumbnailMaps.Add(_appData[i], defaultThumbnail);
			}
			
			appStatusPanel.setButtonTexture(i, _appDataThumbnailMaps[_appData[i]]);
		}

	}
	
	
	private IEnumerator fetchAppData()
	{
		WWW www = new WWW(fetchAppDataURL);
		
		yield return www;
		
		// On a download error the cached list and the panel stay as they are.
		if(www.error == null)
		{
			Debug.Log("Fetched app list");
			
			_appData = XMLSerializer.DeserializeObject2<AppData[]>(www.text);
			
			// A null result starts no searches.
			if(_appData != null)
			{
				for(int i = 0; i < _appData.Length; i++)
				{
					// The searches run concurrently, and each writes only the entry at its own
					// index.
					StartCoroutine(searchItunesAPI(i, 
				
										searchItunesDataURL + _appData[i].itunesID));
				}
			}
		}else{
			Debug.Log("Error fetching app list: " + www.error);
		}
	}
	
	private IEnumerator searchItunesAPI(int index, string itunesSearchURL)
	{
		WWW www = new WWW(itunesSearchURL);
		
		yield return www;

		if(www.error == null)
		{			
			// Only the first occurrence of the key is used; the reply is sliced as text rather
			// than parsed whole.
			int startIndex = www.text.IndexOf("\"artworkUrl60\"");
			
			if(startIndex == -1)
			{
				Debug.Log("No result is fetched from itunes search API");
				_appDataThumbnailMaps.Add(_appData[index], defaultThumbnail);
				Debug.Log("'Price' is invalid, set it to 1f");
				// An app with no artwork result gets price 0, which makes its button show the free
				// texture.
				_appData[index].price = 0.0f;
			}
			else
			{
				int length = www.text.IndexOf(",", startIndex) - startIndex;
				
				// Set the '{' and '}' to let second JSON object parse it
				string jsonStr = "{" + www.text.Substring(startIndex, length) + "}"; 
				
				int startIndex2 = www.text.IndexOf("\"price\"");
				int length2 = www.text.IndexOf(",", startIndex2) - startIndex2;
				// The slice runs from the key to the next comma and is wrapped in braces so
				// JSONObject can parse one pair: "price":0.99, becomes {"price":0.99}.
				string priceJSONStr = "{" + www.text.Substring(startIndex2, length2) + "}"; 
				
				Dictionary<string, string> jsonDict = new JSONObject(priceJSONStr.Trim()).ToDictionary();
				
				// The invariant culture makes "0.99" parse the same on any device locale.
				float price = float.Parse(jsonDict["price"], System.Globalization.CultureInfo.InvariantCulture);
				
				if(price < 0.0f)
				{
					Debug.Log("'Price' is invalid, set it to 0.0f");
					_appData[index].price = 0.0f;
				}else{
					_appData[index].price = price;
				}
	
				jsonDict = new JSONObject(jsonStr.Trim()).ToDictionary();
				
				string url = jsonDict["artworkUrl60"];
 				www = new WWW(url);
				
				yield return www;
				
				if(www.error == null)
				{
					// A reply matching thumbnailNotFoundMsg is a placeholder page, not an image.
					if(www.text != thumbnailNotFoundMsg)
					{
						Debug.Log("Got Thumbnail");
						_appDataThumbnailMaps.Add(_appData[index], www.texture);
						
						// Stored as PNG so the next launch's init can rebuild the texture without
						// the network.
						_appData[index].thumbnailData = www.texture.EncodeToPNG();
					}
					else
					{
						Debug.Log("Thumbnail not found");
						_appDataThumbnailMaps.Add(_appData[index], defaultThumbnail);
					}
				}else{
					Debug.Log("Error fetching thumbnail: " + www.error);
					_appDataThumbnailMaps.Add(_appData[index], defaultThumbnail);
				}
			}
			

			// The whole array is saved after each successful search, including entries whose
			// searches are still running.
			XMLSerializer.SerializeObject<AppData[]>(_appData, SystemUtils.DocumentDirectory() + defaultAppDataFilePath);
			
		}else{
			Debug.Log("Error searching itunes API: " + www.error);
			_appDataThumbnailMaps.Add(_appData[index], defaultThumbnail);
		}
		
		// Counts every finished search, successful or failed.
		_numItunesSearches ++;
		
		// The panel is rebuilt once every search has ended, with a reply or an error.
		if(_numItunesSearches == _appData.Length)
		{
			showPanel();
		}
	}
	
	public static void ShowPanel()
	{
		_Instance.showPanel();
	}
	
	public static void ClosePanel()
	{
		_Instance.closePanel();
	}
	
	private void showPanel()
	{
		// Activation, the OnShowPanel event and logging happen only on the first show; the grid is
		// rebuilt and made the only active finger manager on every call.
		if(!_isPanelShown)
		{	
			gameObject.SetActiveRecursively(true);
			_isPanelShown = true;
			
			if(OnShowPanel != null)
			{
				OnShowPanel();
			}
			
			FlurryController.LogEvent("In-App Promotion Panel - Show Panel");
		}
		
		appStatusPanel.init(_appData, _appDataThumbnailMaps);
		SceneUtils.EnableOnlyThisFingerManager(fingerManager);
	}
	
	private void closePanel()
	{
		// Does nothing if the panel is not shown; otherwise it restores the finger managers that
		// showPanel disabled.
		if(_isPanelShown)
		{
			gameObject.SetActiveRecursively(false);
			SceneUtils.RestoreDisabledFingerManagers();
			_isPanelShown = false;
			
			if(OnClosePanel != null)
			{
				OnClosePanel();
			}
			
			FlurryController.LogEvent("In-App Promotion Panel - Close Panel");
		}
	}

	public Dictionary<AppData, Texture2D> appDataThumbnailMaps
	{
		get{ return _appDataThumbnailMaps; }
	}
}
