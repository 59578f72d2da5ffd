namespace AudienceNetwork
{
    /// <summary>
    /// Takes no ad ID. The internal variants carry an int uniqueId.
    /// </summary>
    public delegate void FBAdViewBridgeCallback();
    public delegate void FBAdViewBridgeErrorCallback(string error);

    /// <summary>
    /// Creates a Banner AdView.
    /// </summary>
    public enum AdSize
    {
        /// <summary>
        /// Rectangle: 320x50
        /// </summary>
        BANNER_HEIGHT_50 = 0,

        /// <summary>
        /// Rectangle: 320x90
        /// </summary>
        BANNER_HEIGHT_90 = 1,

        /// <summary>
        /// Rectangle: 300x250
        /// </summary>
        RECTANGLE_HEIGHT_250 = 2
    }
}
