/*
 * Puts up at most one banner ad and later takes it down: showAD picks the network from the
 * platform and the ComponentController switches, and records it in _banner so destroyAD calls the
 * matching destroy.
 */
using UnityEngine;

public class AdController {
	
	// Which banner is up: 0 none, 1 AdMob on Android, 2 iAd, 3 AdMob on iOS.
	private static int _banner = 0;
	
	public static void showAD () {
		// A banner already up, or banner ads switched off, means nothing new is created.
		if(_banner != 0 || !ComponentController.IsOn_BannerAd)
			return;
		
		if(CurrentPlatformSetting.getCurrentPlatform() == Platform.Android){
			if(ComponentController.IsOn_AdMob){
				AdMobAndroid.createBanner((int)AdMobAndroidAd.phone320x50, true);
				_banner = 1;
			}
		}else if(ComponentController.IsOn_iAd){
			AdBinding.createAdBanner(true);
			_banner = 2;
		}else if(ComponentController.IsOn_AdMob){
			AdMobBannerType type = CurrentPlatformSetting.getCurrentPlatform() == Platform.IPad ? AdMobBannerType.iPad_748x110 : AdMobBannerType.iPhone_320x48;
			AdMobBinding.createBanner((int)type, true);
			_banner = 3;
		}
	}
	
	public static void destroyAD () {
		switch(_banner){
		case 1:
			AdMobAndroid.destroyBanner();
			break;
		case 2:
			AdBinding.destroyAdBanner();
			break;
		case 3:
			AdMobBinding.destroyBanner();
			break;
		}
		// Reset even when nothing was up, so showAD may run again.
		_banner = 0;
	}
}
