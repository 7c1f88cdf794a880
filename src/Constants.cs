/*
 * Holds the store links as static strings that SetMarketPlace fills according to MarketPlace,
 * which defaults to "google". Until SetMarketPlace runs, every link is empty.
 */
using UnityEngine;

public class Constants {
    public static string MarketPlace = "google";

    public static string RATE_US_URL = string.Empty;
	public static string MORE_APPS_URL = string.Empty;
	public static string NumbersGameLink = string.Empty;
	public static string KidsGameLink = string.Empty;

	public static void SetMarketPlace()
	{
		// Lowercasing lets values such as "Google" or "IOS" match. A value that matches no branch
		// leaves every link as it was.
		MarketPlace = MarketPlace.ToLower ();
		if (MarketPlace.Equals ("google")) 
		{
            RATE_US_URL = "https://play.google.com/store/apps/details?id=SPELLING_APP_PACKAGE_ID";
            MORE_APPS_URL = string.Empty;
			NumbersGameLink = "https://play.google.com/store/apps/details?id=NUMBERS_APP_PACKAGE_ID";
			KidsGameLink="https://play.google.com/store/apps/details?id=KIDS_APP_PACKAGE_ID";
		} 
		else if(MarketPlace.Equals("ios"))
		{
			// The iOS branch never sets NumbersGameLink, so it keeps its earlier value.
			RATE_US_URL = "http://itunes.apple.com/app/idSPELLING_APP_STORE_ID";
			MORE_APPS_URL="itms-apps://itunes.com/apps/LannoLinLLC";
			KidsGameLink = "http://itunes.apple.com/app/idKIDS_APP_STORE_ID";
		}
		else if(MarketPlace.Equals("amazon"))
		{
			RATE_US_URL="http://www.amazon.com/gp/mas/dl/android?p=SPELLING_APP_PACKAGE_ID";
			MORE_APPS_URL=string.Empty;
		}else if(MarketPlace.Equals("samsung"))
		{
			RATE_US_URL = string.Empty;
			MORE_APPS_URL=string.Empty;
		}
	}
}
