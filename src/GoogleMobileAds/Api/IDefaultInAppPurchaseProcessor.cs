namespace GoogleMobileAds.Api
{
    /// <summary>
    /// A default in-app purchase processor provides the application with a default
    /// product validation callback with the purchase product flow. In addition,
    /// it allows the application to customize the Google Play public key associated
    /// with the application
    /// </summary>
    public interface IDefaultInAppPurchaseProcessor
    {
        /// <summary>
        /// Receives a completed purchase. The result offers FinishPurchase to finish it.
        /// </summary>
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

        /// <summary>
        /// Decides for each product sku whether the purchase counts as valid.
        /// </summary>
        bool IsValidPurchase(string sku);

        /// <summary>
        /// The Android public key for the application which is hosting the custom
        /// in-app purchase overlay. It is recommended to use DefaultInAppPurchaseProcessor
        /// to verify the result of billing request.
        /// </summary>
        string AndroidPublicKey { get; }
    }
}
