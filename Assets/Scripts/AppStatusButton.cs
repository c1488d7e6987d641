/*
 * Button for one promoted app. init stores its ids, wraps the name at 14 characters, and shows the
 * free texture when the price is zero or lower. A finished touch opens the app, unless the panel
 * is sliding, and logs one of two events based on OpenApp's result.
 */
using UnityEngine;

public class AppStatusButton : GUI3D_Button
{
	public Texture t_defaultFreeTexture;
	public TextMesh tm_name;
	public string bundleID;
	public string itunesID;
	
	private AppStatusPanel _asp;
	
	public void init(AppStatusPanel asp, AppData ad)
	{
		_asp = asp;
		
		bundleID = ad.bundleID;
		itunesID = ad.itunesID;
		
		if(ad.name != null)
		{
			tm_name.text = TextUtils.WordWrap(ad.name, 14);
		}
		
		if(ad.price <= 0.0f)
		{
			renderer.materials[1].mainTexture = t_defaultFreeTexture;
		}
	}
	
	public override void TouchEndAction()
	{
		if(!_asp.isVisuallyMoving)
		{
			if(CheckAppInstallController.OpenApp(bundleID, itunesID))
			{
				FlurryController.LogEvent("In-App Promotion Panel - Select A Bought App");
			}
			else
			{	
				FlurryController.LogEvent("In-App Promotion Panel - Select A Not-Yet-Bought App");
			}
		}
	}
}
