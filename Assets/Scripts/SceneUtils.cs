using UnityEngine;
using System.Collections.Generic;

public class SceneUtils {
	
	private static List<FingerManager> _disabledFingerManagers = new List<FingerManager>();
	
	/// <summary>
	/// Every other enabled finger manager is turned off and remembered for RestoreDisabledFingerManagers.
	/// </summary>
	public static void EnableOnlyThisFingerManager(FingerManager fm){
		foreach(FingerManager other in Object.FindObjectsOfType(typeof(FingerManager))){
			if(other != fm && other.enabled){
				other.enabled = false;
				if(!_disabledFingerManagers.Contains(other)){
					_disabledFingerManagers.Add(other);
				}
			}
		}
		fm.enabled = true;
	}
	
	public static void RestoreDisabledFingerManagers(){
		foreach(FingerManager fm in _disabledFingerManagers){
			// Managers destroyed since, e.g. by a level load, are skipped.
			if(fm != null){
				fm.enabled = true;
			}
		}
		_disabledFingerManagers.Clear();
	}
	
}
