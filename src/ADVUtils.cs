/*
 * Builds the AdMob ad request used for loading ads, registering the simulator and test devices and
 * adding keyword targeting.
 */
using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;

public class ADVUtils
{
	public static AdRequest AdMobRequest()
	{
		return new AdRequest.Builder()
			.AddTestDevice("SIMULATOR")
			.AddTestDevice("TEST_DEVICE_ID_1")
			.AddTestDevice("TEST_DEVICE_ID_2")
			.AddTestDevice("TEST_DEVICE_ID_3")
			.AddKeyword("game")
			.AddKeyword("shopping")
			.AddKeyword("app")
			.Build();
	}
}
