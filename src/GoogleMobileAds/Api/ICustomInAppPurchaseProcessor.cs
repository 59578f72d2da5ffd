namespace GoogleMobileAds.Api
{
    /// <summary>
    /// A custom in-app purchase processor provides the application with a user-defined
    /// product validation callback which initiates the purchase product flow, and a
    /// caller-defined callback to continue purchase transactions.
    /// </summary>
    public interface ICustomInAppPurchaseProcessor
    {
        /// <summary>
        /// Receives the purchase to handle. Its RecordResolution reports the outcome.
        /// </summary>
        void ProcessInAppPurchase(ICustomInAppPurchase purchase);
    }
}
