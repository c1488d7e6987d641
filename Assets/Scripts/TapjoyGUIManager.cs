/*
 * Draws a panel of immediate-mode buttons, each forwarding a press to one TapjoyBinding call. The
 * left column covers setup, offers, tap points and virtual goods; the right column covers banners,
 * orientation, action completion and awarding points. Positions are rebuilt from local variables
 * on every OnGUI call, so nothing carries over between calls.
 */
using UnityEngine;

public class TapjoyGUIManager : MonoBehaviour
{
	void OnGUI()
	{
		float leftPos = 5.0f;
		float topPos = 5.0f;
		float width = 180.0f;
		float height = 35.0f;
		// Rows step by the button height plus a 5-pixel gap, 40 pixels in all.
		float incY = height + 5.0f;
		
		// left
		if( GUI.Button( new Rect( leftPos, topPos, width, height ), "Init" ) )
		{
			TapjoyBinding.init( "YOUR_INFO_HERE", "YOUR_INFO_HERE" );
		}
		
		// topPos += incY yields the updated value inside the Rect, so buttons fall at y = 5, 45,
		// 85 and so on, the eighth at 285.
		if( GUI.Button( new Rect( leftPos, topPos += incY, width, height ), "Show Offers" ) )
		{
			TapjoyBinding.showOffers();
		}
		
		if( GUI.Button( new Rect( leftPos, topPos += incY, width, height ), "Is Featured Ready?" ) )
		{
			Debug.Log( "is featured app ready? " + TapjoyBinding.isFeaturedAppReady().ToString() );
		}
		
		if( GUI.Button( new Rect( leftPos, topPos += incY, width, height ), "Show Featured" ) )
		{
			TapjoyBinding.showFeaturedApp();
		}
		
		if( GUI.Button( new Rect( leftPos, topPos += incY, width, height ), "Get Tap Points" ) )
		{
			TapjoyBinding.getTapPoints();
		}
		
		if( GUI.Button( new Rect( leftPos, topPos += incY, width, height ), "Spend 2 Tap Points" ) )
		{
			TapjoyBinding.spendTapPoints( 2 );
		}
		
		if( GUI.Button( new Rect( leftPos, topPos += incY, width, height ), "Get Available Items" ) )
		{
			TapjoyBinding.getAvailableItems();
		}
		
		if( GUI.Button( new Rect( leftPos, topPos += incY, width, height ), "Show Virtual Goods" ) )
		{
			TapjoyBinding.showVirtualGoods();
		}
		
		
		// right
		leftPos = Screen.width - width - 5.0f;
		// Resetting to the top lines the right column up with the left; its x sits 5 pixels in
		// from the right edge, e.g. 839 on a 1024-wide screen.
		topPos = 5.0f;
		
		if( GUI.Button( new Rect( leftPos, topPos, width, height ), "Create Banner" ) )
		{
			TapjoyBinding.createBanner( 0f, 0f );
		}
		
		if( GUI.Button( new Rect( leftPos, topPos += incY, width, height ), "Refresh Banner" ) )
		{
			TapjoyBinding.refreshBanner();
		}
		
		if( GUI.Button( new Rect( leftPos, topPos += incY, width, height ), "Destroy Banner" ) )
		{
			TapjoyBinding.destroyBanner();
		}
		
		if( GUI.Button( new Rect( leftPos, topPos += incY, width, height ), "Force Portrait Banner" ) )
		{
			TapjoyBinding.rotateToOrientation( DeviceOrientation.Portrait );
		}
		
		if( GUI.Button( new Rect( leftPos, topPos += incY, width, height ), "Force LandcapeLeft Banner" ) )
		{
			TapjoyBinding.rotateToOrientation( DeviceOrientation.LandscapeLeft );
		}
		
		if( GUI.Button( new Rect( leftPos, topPos += incY, width, height ), "Force LandcapeRight Banner" ) )
		{
			TapjoyBinding.rotateToOrientation( DeviceOrientation.LandscapeRight );
		}
		
		//completing actions
		if( GUI.Button( new Rect( leftPos, topPos += incY, width, height ), "Action Complete" ) )
		{
			TapjoyBinding.actionComplete( "some_action" );
		}
		
		if( GUI.Button( new Rect( leftPos, topPos += incY, width, height ), "Award 20 Tap Points" ) )
		{
			TapjoyBinding.awardTapPoints( 20 );
		}
	}
}
