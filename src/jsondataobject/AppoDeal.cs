/*
 * Serializable holder for a banner ID plus launch, share and cancel interstitial IDs, copied
 * unchanged by AdIDManager.
 */
using System;

namespace jsondataobject
{
	[Serializable]
	public class AppoDeal
	{
		public string Banner;

		public string InterstitialLaunch;

		public string InterstitialShare;

		public string InterstitialCancel;
	}
}
