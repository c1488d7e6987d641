/*
 * Button whose finished touch closes the promotion panel through AppStatusPanelController.
 */
using UnityEngine;

public class AppsStatusPanelCloseButton : GUI3D_Button
{
	public override void TouchEndAction()
	{
		Debug.Log("Close app");
		
		AppStatusPanelController.ClosePanel();
	}
}
