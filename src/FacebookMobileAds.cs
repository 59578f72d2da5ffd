using System;
using System.Collections.Generic;
using UnityEngine;

/**
<c>FacebookMobileAds</c> provide a integration Facebook ads in APP.

Explain
1. Please follow the official guidance to configure the program environment in Unity,
   Apply for Key https://developers.facebook.com/docs/audience-network/unity
2. This is a normal Singleton type class. Its gameObject is named "Facebook Mobile Ads"
*/
public class FacebookMobileAds : SingletonAuto<FacebookMobileAds> {
    
    /// <summary>
    /// Test device id
    /// </summary>
    public List<string> TestDevices = new List<string>(){
        "8ca36975b8cbf50092dfe4ff856c0162"
    };
    


    /// <summary>
    /// the length of point to 1 inch in user device
    /// </summary>
    public int PointSize { get; private set; }
    
    /// <summary>
    /// the physical size of screen, dp or point base, not physical screen size !!!
    /// </summary>
    public ScreenInfo ScreenSizeInDpOrPoint { get; private set; }
    
    /// <summary>
    /// Current screen orientation from Unity3D API
    /// </summary>
    private DeviceOrientation orientation;

    /// <summary>
    /// This starts true, so nothing is shown until ShowBanner is called.
    /// </summary>
    private bool IsHideBanner = true;

    private int bannerHeight;
    private int bannerY;
    private BannerPlace place;

#region Unity_Standard_Life_Cycle

    public FacebookMobileAds() {}

         
    private void Awake()
    {
        // The object is renamed to the name given in the class comment.
        this.name = "Facebook Mobile Ads";
        // Sizes are measured in units of 1/160 inch, the dp base.
        PointSize = 160;
        ScreenSizeInDpOrPoint = new ScreenInfo(0, 0);
        this.orientation = Input.deviceOrientation;

        // This runs in Awake so ScreenSizeInDpOrPoint is filled before any ShowBanner call from
        // another Start.
        this.GetScreenInfo();
    }


    private void Start() {
        // Add test Ids
        foreach(var testId in TestDevices) {
            // Only ads requested after this Start are covered by the test device list.
            AudienceNetwork.AdSettings.AddTestDevice(testId);
        }
    }

    void OnEnable () {
    }
     
    
    void OnDisable () {
    }

    void OnDestroy() {
        // Release resource, let its auto attach ads
        if(this.banner != null) {
            this.banner.Dispose();
            this.banner = null;
        }

        // Release all cached ads
        foreach (KeyValuePair<string, AudienceNetwork.InterstitialAd> ad in this.interstitialAds) {
            // Entries whose value does not test true are skipped.
            if (ad.Value) {
                ad.Value.Dispose();
            }
        }
        this.interstitialAds.Clear();
    }

#endregion

#region Plugin_Override

    public void GetScreenInfo() 
    {
        string info = string.Empty;
        info += Screen.dpi + " / " + PointSize + "\n";

        //scaleFactor = dpi / PointSize
        float scaleFactor = Screen.dpi/PointSize;
        info += "Pixel per Point: " + scaleFactor + "\n";
        
        //Calculate point size of the device
        int widthInPoints = (int)(Screen.width/scaleFactor);
        int heightInPoints = (int)(Screen.height/scaleFactor);
        
        info += Screen.width + " x " + Screen.height + " => " + widthInPoints + " x " + heightInPoints + "\n";
        
        // screen size in points
        ScreenSizeInDpOrPoint = new ScreenInfo(widthInPoints, heightInPoints);
        
        info += "Ori: " + this.orientation + ", Point Info: " + ScreenSizeInDpOrPoint;
        Debug.Log(info);
    }
    

    /// <summary>
    /// Unlike the orientation handler, this only recomputes sizes and does not reposition a visible
    /// banner.
    /// </summary>
    public void ScreenSizeChangeEventHandler() {   
        this.GetScreenInfo();
    }

    public void DeviceOrientationChangeEventHandler(DeviceOrientation newOrientation) {   
        // Screen size is recomputed only when the orientation actually differs.
        if(!newOrientation.Equals(this.orientation)) {
            Debug.Log("orientation Update, update points info for new oriantion");
            Debug.Log("Old Ori: " + orientation + ", Point Info: " + ScreenSizeInDpOrPoint);
            this.orientation = newOrientation;
            this.GetScreenInfo();
        }

        // This runs even when the orientation is unchanged. A visible banner is disposed and
        // requested again, so a BOTTOM banner gets its y from the new screen height.
        if(this.banner != null && !this.IsHideBanner) {
            string adId = this.banner.PlacementId;
            ShowBanner(adId, this.size, this.place);
        }
    }

    public System.Action BannerShowEvent;
    public System.Action BannerHidesEvent;
    public System.Action<string> BannerLoadFailEvent;
    public System.Action BannerLoadEvent;
    public System.Action BannerClickedEvent;
    public System.Action BannerFinishClickEvent;
    public System.Action BannerLogImpressionEvent;
    
    /// Fired when Banner is Shown
    private void OnBannerShow() {
        // Each event may have no subscribers, so every raise checks for null first.
        if(this.BannerShowEvent != null) {
            this.BannerShowEvent();
        }
    }
        
    /// Fired when Banner is Hidden
    private void OnBannerHides() {
        if(this.BannerHidesEvent != null) {
            this.BannerHidesEvent();
        }
    }


    
    /// Fired when Banner Loaded fail
    /// @param error the error message
    private void OnBannerLoadFail(String error) {
        if(this.BannerLoadFailEvent != null) {
            this.BannerLoadFailEvent(error);
        }
    }
    
    /// Fired when Banner is Loaded
    private void OnBannerLoad() {
        if(this.BannerLoadEvent != null) {
            this.BannerLoadEvent();
        }
    }
    

    /// Fired when Banner is Clicked
    private void OnBannerClicked() {
        if(this.BannerClickedEvent != null) {
            this.BannerClickedEvent();
        }
    }

    /// Fired when Banner click is finished
    private void OnBannerFinishClick() {
        if(this.BannerFinishClickEvent != null) {
            this.BannerFinishClickEvent();
        }
    }
    
    /// Fired when Banner is log Impression
    private void OnBannerLogImpression() {
        if(this.BannerLogImpressionEvent != null) {
            this.BannerLogImpressionEvent();
        }
    }



#endregion
    /// <summary>
    /// P31Ads Banner delegate event description
    /// ---
    /// Fired when Banner is Shown -> OnBannerShow
    /// Fired when Banner is Clicked -> OnBannerClicked
    /// Fired when Banner is Hidden -> OnBannerHides
    ///     -OnBannerHides() because unity-facebook banner
    ///     -only support adView.Show() to Request banner
    ///     -So add Show() & hide() -> mean show & dismiss banner
    /// Fired when Banner is Loaded -> OnBannerLoad
    /// Fired when Banner is Loaded Fail -> OnBannerLoadFail
    /// </summary>
    protected void BannerAddViewClickedEventHandler()
    {
        Debug.Log("FBMA::BannerAddViewClickedEventHandler ==> Ad view clicked.");
        this.OnBannerClicked();
    }

    protected void BannerAdViewDidFailWithErrorEventHandler(string error)
    {
        Debug.Log("FBMA::BannerAdViewDidFailWithErrorEventHandler ==> Ad view failed to load with error: " + error);
        this.OnBannerLoadFail(error);
    }

    protected void BannerAdViewDidFinishClickEventHandler()
    {
        Debug.Log("FBMA::BannerAdViewDidFinishClickEventHandler ==> Ad view finish clicked.");
        this.OnBannerFinishClick();
    }

    protected void BannerAdViewDidLoadEventHandler()
    {
        Debug.Log("FBMA::BannerAdViewDidLoadEventHandler ==> Ad view loaded.");

        // A load callback with no current view counts as a failure rather than a load.
        if (this.banner == null)
        {
            this.OnBannerLoadFail("Loaded Banner data is Invalid");
            return;
        }

        // A hide was requested before this load finished, so the loaded view is disposed instead
        // of shown. Because banner is not null here, OnBannerHides still fires.
        if (this.IsHideBanner)
        {
            this.HideBanner();
            return;
        }

        this.OnBannerLoad();

        Debug.Log("FBMA::BannerAdViewDidLoadEventHandler ==> Dipalaying Banner Ad for id: " + this.banner.PlacementId);
        // bannerY was worked out in ShowBanner when the request was made. A screen change after
        // that only takes effect if ShowBanner runs again.
        this.banner.Show(bannerY);

        this.OnBannerShow();
    }

    protected void BannerAdViewWillLogImpressionEventHandler()
    {
        Debug.Log("FBMA::BannerAdViewWillLogImpressionEventHandler ==> Ad view logged impression.");
        this.OnBannerLogImpression();
    }
        
    
    /// <summary>
    /// Show Banner at Screen's center button by id
    /// </summary>
    /// <param name="placementID"> Request placement Id</param>
    public void ShowBanner(string placementID) 
    {
        // The default size is a 50 point banner.
        ShowBanner(placementID, AudienceNetwork.AdSize.BANNER_HEIGHT_50);
    }

    /// <summary>
    /// Show Banner at Screen's center button
    /// </summary>
    /// <param name="placementID">Banner adUnitId</param>
    /// <param name="size">Banner ad size</param>
    public void ShowBanner(string placementID, AudienceNetwork.AdSize size)
    {
        // The default place is TOP.
        ShowBanner(placementID, size, BannerPlace.TOP);
    }

    /// <summary>
    /// Show Banner at Screen's center with adUnitId
    /// </summary>
    /// <param name="placementID"></param>
    /// <param name="place"></param>
    public void ShowBanner(string placementID, BannerPlace place)
    {
        ShowBanner(placementID, AudienceNetwork.AdSize.BANNER_HEIGHT_50, place);
    }


    private AudienceNetwork.AdView banner = null;
    private AudienceNetwork.AdSize size;

    /// <summary>
    /// Show Banner
    /// </summary>
    /// <param name="placementID"></param>
    /// <param name="size"></param>
    /// <param name="place"></param>
    public void ShowBanner(string placementID, AudienceNetwork.AdSize size, BannerPlace place) {
        
        // size and place are stored before the empty id check, so
        // DeviceOrientationChangeEventHandler can later repeat the same request.
        this.size = size;
        this.place = place;

        // Sizes not listed here keep the previous bannerHeight, which starts at 0.
        switch(size)
        {
            case AudienceNetwork.AdSize.BANNER_HEIGHT_50:
                this.bannerHeight = 50;
                break;
            case AudienceNetwork.AdSize.BANNER_HEIGHT_90:
                this.bannerHeight = 90;
                break;
            case AudienceNetwork.AdSize.RECTANGLE_HEIGHT_250:
                this.bannerHeight = 250;
                break;
        }

        if(place.Equals(BannerPlace.TOP))
        {
            bannerY = 0;
        }
        else if(place.Equals(BannerPlace.BOTTOM))
        {
            // The offset is from the top of the screen in points. For example, a screen 640 points
            // tall with a 50 point banner gives y = 590. A place that is neither TOP nor BOTTOM
            // keeps the previous bannerY.
            bannerY = this.ScreenSizeInDpOrPoint.height - this.bannerHeight;
        }

        Debug.Log("Propose Banner Position is: " + this.bannerY);

       
        Debug.Log("FBMA::ShowBanner ==> Tring to get Banner Ad for id: " + placementID);

        // An empty id leaves IsHideBanner and any current banner as they were.
        if(string.IsNullOrEmpty(placementID)) {

            Debug.Log("FBMA::ShowBanner => Empty adUnitId not Allowed...");

            this.OnBannerLoadFail("Empty placement id");
            
            return;
        }

        // This is cleared before the request, so BannerAdViewDidLoadEventHandler shows the banner
        // rather than disposing it.
        this.IsHideBanner = false;

        // RequestBanner builds a view only when none exists. Disposing here makes a new placement
        // id or size take effect and avoids attaching handlers twice.
        if(this.banner != null) {
            this.banner.Dispose();
            this.banner = null;
        }

        this.RequestBanner(placementID, size);

    }
    
    /// <summary>
    /// Hide Banner by button
    /// </summary>
    public void HideBanner(string placementID = ""){
        
        Debug.Log("FBMA::HideBanner ==> Hiding Banner Ad for id: " + placementID);

        // The flag is set even with no view, so a load that completes later is hidden instead of
        // shown.
        this.IsHideBanner = true;

        if(this.banner != null) {
            this.banner.Dispose();
            this.banner = null;

            // The hide event fires only when a view actually existed.
            this.OnBannerHides();
        }
    }
    
    private void RequestBanner(string placementID) {
        this.RequestBanner(placementID, AudienceNetwork.AdSize.BANNER_HEIGHT_50);
    }
    
    
    private void RequestBanner(string placementID, AudienceNetwork.AdSize adSize) {
        Debug.Log("FBMA::RequestBanner ==> Request Banner Ad for id: " + placementID);

        // An existing view is only reloaded, which keeps each handler subscribed once.
        if (this.banner == null) {
            this.banner = new AudienceNetwork.AdView(placementID, adSize);
            this.banner.AdViewDidClick += new AudienceNetwork.FBAdViewBridgeCallback(this.BannerAddViewClickedEventHandler);
            this.banner.AdViewDidFailWithError += new AudienceNetwork.FBAdViewBridgeErrorCallback(this.BannerAdViewDidFailWithErrorEventHandler);
            this.banner.AdViewDidFinishClick += new AudienceNetwork.FBAdViewBridgeCallback(this.BannerAdViewDidFinishClickEventHandler);
            this.banner.AdViewDidLoad += new AudienceNetwork.FBAdViewBridgeCallback(this.BannerAdViewDidLoadEventHandler);
            this.banner.AdViewWillLogImpression += new AudienceNetwork.FBAdViewBridgeCallback(this.BannerAdViewWillLogImpressionEventHandler);
        }

        this.banner.LoadAd();
    }
    
    #region Interstitial

    /// <summary>
    /// P31Ads Interstitial delegate event description
    /// ---
    /// Fired when Interstitial is Clicked -> OnInterstitialAdDidClick
    /// Fired when Interstitial is Loaded -> OnInterstitialAdDidLoad
    /// Fired when Interstitial Loaded Fail -> OnInterstitialAdDidFailWithError
    /// Fired when Interstitial is Willing Close -> OnInterstitialAdWillClose
    /// Fired when Interstitial is Closed -> OnInterstitialAdDidClose
    /// Fired when Interstitial is Log Impression -> OnInterstitialAdWillLogImpression
    ///     -ShowInterstitial()  once while closed
    ///     -a new interstitial ad is requested when the shown ad logs its impression.
    /// </summary>
    public System.Action InterstitialAdDidClick;
    public System.Action<string> InterstitialAdDidFailWithError;
    public System.Action InterstitialAdDidLoad;
    public System.Action InterstitialAdWillClose;
    public System.Action InterstitialAdWillLogImpression;
    public System.Action InterstitialAdDidClose;
    
    /// <summary>
    /// Each On method forwards to its public event only when something is subscribed.
    /// </summary>
    private void OnInterstitialAdDidClick() {
        if(this.InterstitialAdDidClick != null) {
            this.InterstitialAdDidClick();
        }
    }
    private void OnInterstitialAdDidClose() {
        if(this.InterstitialAdDidClose != null) {
            this.InterstitialAdDidClose();
        }
    }
    private void OnInterstitialAdDidFailWithError(String error) {
        if(this.InterstitialAdDidFailWithError != null) {
            this.InterstitialAdDidFailWithError(error);
        }
    }
    private void OnInterstitialAdDidLoad() {
        if(this.InterstitialAdDidLoad != null) {
            this.InterstitialAdDidLoad();
        }
    }
    private void OnInterstitialAdWillClose() {
        if(this.InterstitialAdWillClose != null) {
            this.InterstitialAdWillClose();
        }
    }
    
    private void OnInterstitialAdWillLogImpression() {
        if(this.InterstitialAdWillLogImpression != null) {
            this.InterstitialAdWillLogImpression();
        }
    }
    
    /// <summary>
    /// Facebook Interstitial 的回調
    /// </summary>
    private void InterstitialAdDidClickEventHandle() {
        Debug.Log("FBMA::InterstitialAdDidClickEventHandle =>");
        this.OnInterstitialAdDidClick();
    }

    private void InterstitialAdDidCloseEventHandle() {
        Debug.Log("FBMA::InterstitialAdDidCloseEventHandle =>");
        this.OnInterstitialAdDidClose();
    }

    private void InterstitialAdDidFailWithErrorEventHandle(string error) {
        Debug.Log("FBMA::InterstitialAdDidFailWithErrorEventHandle => ERROR: " + error);
        this.OnInterstitialAdDidFailWithError(error);
    }

    private void InterstitialAdDidLoadEventHandle() {
        Debug.Log("FBMA::InterstitialAdDidLoadEventHandle =>");
        this.OnInterstitialAdDidLoad();
    }

    private void InterstitialAdWillCloseEventHandle() {
        Debug.Log("FBMA::InterstitialAdWillCloseEventHandle =>");
        this.OnInterstitialAdWillClose();
    }

    private void InterstitialAdWillLogImpressionEventHandle() {
        Debug.Log("FBMA::InterstitialAdWillLogImpressionEventHandle =>");
        this.OnInterstitialAdWillLogImpression();

        // The placement id must be read before Dispose. ShowInterstitial has already removed this
        // ad from interstitialAds, so this call creates, wires and loads a fresh instance for the
        // same id instead of reusing the shown one.
        this.RequestInterstitial(this.interstitialAd.PlacementId);
        this.interstitialAd.Dispose();
    }
    #endregion

    /// Interstitial Ad currently shown
    private AudienceNetwork.InterstitialAd interstitialAd = null;
    private Dictionary<string, AudienceNetwork.InterstitialAd> interstitialAds = new Dictionary<string, AudienceNetwork.InterstitialAd>();
        
    public void RequestInterstitial(string placementID) {
        Debug.Log(string.Format("FBMA::RequestInterstitial => Request Start for: {0}", placementID));
        
        // Each placement id gets one instance, with its handlers attached once at creation.
        if(!this.interstitialAds.ContainsKey(placementID)) {

            this.interstitialAds.Add(placementID, new AudienceNetwork.InterstitialAd(placementID));

            this.interstitialAds[placementID].InterstitialAdDidClick += new AudienceNetwork.FBInterstitialAdBridgeCallback(this.InterstitialAdDidClickEventHandle);
            this.interstitialAds[placementID].InterstitialAdDidClose += new AudienceNetwork.FBInterstitialAdBridgeCallback(this.InterstitialAdDidCloseEventHandle);
            this.interstitialAds[placementID].InterstitialAdDidFailWithError += new AudienceNetwork.FBInterstitialAdBridgeErrorCallback(this.InterstitialAdDidFailWithErrorEventHandle);
            this.interstitialAds[placementID].InterstitialAdDidLoad += new AudienceNetwork.FBInterstitialAdBridgeCallback(this.InterstitialAdDidLoadEventHandle);
            this.interstitialAds[placementID].InterstitialAdWillClose += new AudienceNetwork.FBInterstitialAdBridgeCallback(this.InterstitialAdWillCloseEventHandle);
            this.interstitialAds[placementID].InterstitialAdWillLogImpression += new AudienceNetwork.FBInterstitialAdBridgeCallback(this.InterstitialAdWillLogImpressionEventHandle);
            this.interstitialAds[placementID].LoadAd();
            Debug.Log("FBMA::RequestInterstitial => placementID: " + placementID + " requested");
        }
        else if(!this.interstitialAds[placementID].IsValid()) {
            this.interstitialAds[placementID].LoadAd();
            
        }
        else
        {
            Debug.Log(String.Format("FBMA::RequestInterstitial => placementID: {0} already requested", placementID));
        }
    }
        
    /// <summary>
    /// Whether the interstitial has been downloaded
    /// </summary>
    /// <returns>Return true if the ad was successfully loaded.</returns>
    public bool IsInterstitialReady(string adUnitId) {
        bool isReady = false;

        if(!this.interstitialAds.ContainsKey(adUnitId)) {
            Debug.Log(String.Format("FBMA::IsInterstitialReady => adUnitId: {0} not requested yet", adUnitId));
            // Asking whether an ad is ready also starts the first request, so the first call for
            // an id always returns false.
            this.RequestInterstitial(adUnitId);
            isReady = false;
        }
        else
        {
            isReady = this.interstitialAds[adUnitId].IsValid();
        }

        return isReady;
    }

    /// <summary>
    /// Showing interstitials by id
    /// </summary>
    public void ShowInterstitial(string placementID){

        // An empty id is reported through the failure event rather than thrown.
        if(string.IsNullOrEmpty(placementID)) {

            Debug.Log("FBMA::ShowInterstitial => Empty adUnitId not Allowed...");

            this.OnInterstitialAdDidFailWithError("Empty adUnitId not Allowed");

            return;
        }
        
        // Unlike IsInterstitialReady, this does not start a request. The caller must call
        // RequestInterstitial first.
        if(!this.interstitialAds.ContainsKey(placementID)) {
            Debug.Log(String.Format("FBMA::ShowInterstitial => placementID: {0} not requested yet", placementID));
            this.OnInterstitialAdDidFailWithError("placementID: " + placementID + " not requested yet");
        }
        else if (this.interstitialAds[placementID].IsValid()) {
            this.interstitialAd = this.interstitialAds[placementID];
            // The ad is taken out of the cache before Show, so the next RequestInterstitial for
            // this id builds a new ad. The shown ad is then reached only through interstitialAd.
            this.interstitialAds.Remove(placementID);
            this.interstitialAd.Show();
        }
        else {
            Debug.Log(String.Format("FBMA::ShowInterstitial => adUnitId: {0} not downloaded yet", placementID));
            this.OnInterstitialAdDidFailWithError("placementID: " + placementID + " not downloaded yet");
        }
    }
}
