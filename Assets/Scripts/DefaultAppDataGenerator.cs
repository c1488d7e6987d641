/*
 * Inspector context-menu steps load the AppData list from the documents file into editable entries
 * with thumbnail textures, then write the edited entries back to the same file. Step 1 must run
 * before step 2, or the entries will not hold the file's data. createDefaultAppDataToDocuments
 * overwrites that file with the bundled template text.
 */
using UnityEngine;
using System.Text;
using System.IO;
using System;

public class DefaultAppDataGenerator : MonoBehaviour {
	
	public AppDataFactor[] appDataFactor;
	
	public string defaultAppDataFilePath = "defaultAppData.xml";
	
	public Texture2D icon;
	
	public TextAsset defaultAppDataTemplate;
	
	[ContextMenu("1. Get app data from XML")]
	public void fetchAppData () {
		
		//get app data from XML file
		string fileTarget = SystemUtils.DocumentDirectory() + defaultAppDataFilePath;
		AppData[] appData = XMLSerializer.DeserializeObject<AppData[]>(fileTarget);
		
		//convert to AppDataFactor
		appDataFactor = new AppDataFactor[appData.Length];
		for(int i = 0; i < appDataFactor.Length; i ++) {
			appDataFactor[i] = new AppDataFactor();
			appDataFactor[i].appData = appData[i];
			
			Debug.Log(appData[i]);
			
			if (appData[i].thumbnailData != null && appData[i].thumbnailData.Length > 0) {
				//convert from appData.thumbnailData to texture2D
				appDataFactor[i].thumbnail = new Texture2D(114, 114); //create an empty
				// The 114 by 114 texture created above is only a placeholder; LoadImage resizes it
				// to the decoded image.
				appDataFactor[i].thumbnail.LoadImage(appData[i].thumbnailData);
			}
		}
	}
	
	[ContextMenu("2. Generate and REPLACE XML")]
	public void genAndReplaceXML () {
		
		AppData[] appData = new AppData[appDataFactor.Length];
		
		for (int i = 0; i < appData.Length; i ++) {
			
			//assgin new AppData;
			appData[i] = appDataFactor[i].appData;
			// Thumbnails are re-encoded as PNG whatever format they were loaded from. Entries
			// without a texture keep their existing thumbnail bytes.
			if (appDataFactor[i].thumbnail) {
				
				//convert from texture2D to byte data
				appDataFactor[i].appData.thumbnailData = appDataFactor[i].thumbnail.EncodeToPNG();
			}
			
		}
		
		XMLSerializer.SerializeObject(appData, SystemUtils.DocumentDirectory()+defaultAppDataFilePath);
	}
	
	public void createDefaultAppDataToDocuments () {
		string fileTarget = SystemUtils.DocumentDirectory() + defaultAppDataFilePath;
		
	 	// FileMode.Create truncates an existing file, so any edited XML already there is replaced.
	 	using(FileStream filestream = File.Open(fileTarget, FileMode.Create)) {
		
			byte[] bytes = StringToUTF8ByteArray(defaultAppDataTemplate.text);
			filestream.Write(bytes,0,bytes.Length);
		}
	}
	
	private static byte[] StringToUTF8ByteArray(string pXmlString)
	{
	    return new UTF8Encoding().GetBytes(pXmlString);
	}
	
	[Serializable]
	public class AppDataFactor {
		public AppData appData;
		public Texture2D thumbnail;
		
	}
}
