// Stand-ins for the Google Mobile Ads, Google Play Games and Google Analytics plugins, which can't
// be had here: ad, sign-in and analytics services are not rebuilt. The game's files only name
// these types, so each is an empty class.

namespace GoogleMobileAds.Api
{
	public class AdRequest {
	}

	public class AdSize {
	}
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class Invitation {
	}

	public class TurnBasedMatch {
	}
}

public class GoogleAnalyticsV3 {
}
