// Stand-in for the ad network's mediator: there is no ad service here, so no ad is shown.
using System;

public static class AdMediator
{
	public static void showInterstitial ()
	{
		Console.WriteLine ("AdMediator: no ad network here, no interstitial shown");
	}
}
