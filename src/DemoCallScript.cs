/*
 * Forwards each public method to the AdCallManager singleton, either to request an ad with a
 * network number and placement ID or to show the review screen.
 */
using UnityEngine;

public class DemoCallScript : MonoBehaviour
{

	// Use this for initialization
	void Start()
	{
	}

	/*	-------------------	Request		---------------------	*/

	/********	SHARE SCREEN 	********/
	public void ShareScreenAdCall()
	{
		// Unlike the other ad calls, this one takes its network number from a manager field
		// instead of a fixed string.
		AdCallManager.instance.CallAd(AdCallManager.instance.adnetworkNoforShareScreen, AdCallManager.instance.sharePlacementID);
	}

	/********	Cancel SCREEN 	********/
	public void CancelScreenAdCall()
	{
		AdCallManager.instance.CallAd("2", AdCallManager.instance.cancelPlacementID);
	}

	public void LaunchScreenAdCall()
	{

		AdCallManager.instance.CallAd("3", AdCallManager.instance.launchPlacementID);
	}

	public void BgScreenAdCall()
	{
		AdCallManager.instance.CallAd("1", AdCallManager.instance.bgPlacementID);
	}


	public void AskForReview()
	{
		AdCallManager.instance.ShowReviewScreen();
	}

}
