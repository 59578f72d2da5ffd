/*
 * Internal native ad callback signatures keyed by integer id, plus a variant that adds error text.
 */
namespace AudienceNetwork
{
    internal delegate void FBNativeAdBridgeExternalCallback(int uniqueId);
    internal delegate void FBNativeAdBridgeErrorExternalCallback(int uniqueId, string error);
}
