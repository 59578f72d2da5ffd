// Stand-in for the AdColony Unity plug-in: only the video callbacks the game assigns (nothing here plays a video).
public static class AdColony
{
	public delegate void VideoStartedDelegate();

	public delegate void VideoFinishedDelegate(bool ad_shown);

	public static VideoStartedDelegate OnVideoStarted;

	public static VideoFinishedDelegate OnVideoFinished;
}
