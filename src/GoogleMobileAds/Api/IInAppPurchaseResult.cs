namespace GoogleMobileAds.Api
{
    /// <summary>
    /// This interface has all the necessary properties and methods to obtain the 
    /// result of a particular in-app purchase request.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// In-App Purchasing request PurchaseID.
        /// </summary>
        string ProductId { get;  }

        /// <summary>
        /// Completes the purchase this result describes.
        /// </summary>
        void FinishPurchase();
    }
}
