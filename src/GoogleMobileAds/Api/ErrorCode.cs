namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Reasons why an ad failed to load.
    /// </summary>
    public enum ErrorCode
    {
        /// <summary>
        /// There was a problem loading the ad because the requested ad unit ID was an empty string.
        /// </summary>
        EmptyAdUnitID,

        /// <summary>
        /// There was a problem with the ad request being not yet downloaded from server.
        /// </summary>
        NotRequested,

        /// <summary>
        /// The ad is still in progress of loading from server.
        /// </summary>
        Downloaing,

        /// <summary>
        /// There was an error with the Google Mobile Ads SDK
        /// An invalid response was received from the Google Mobile Ads server 
        /// or an issue with the user’s network connection (timeout, no network connection, etc.) occurred.
        /// </summary>
        SDKError
    }
}
