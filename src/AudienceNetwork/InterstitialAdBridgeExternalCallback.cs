/*
 * Internal interstitial callback signatures keyed by integer id, with a variant that adds error
 * text.
 */
namespace AudienceNetwork
{
    internal delegate void FBInterstitialAdBridgeExternalCallback(int uniqueId);
    internal delegate void FBInterstitialAdBridgeErrorExternalCallback(int uniqueId, string error);
}
