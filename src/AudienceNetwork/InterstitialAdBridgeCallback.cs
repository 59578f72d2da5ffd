/*
 * Public callback signatures for interstitial ad bridge events, one without parameters and one
 * with an error message.
 */
using UnityEngine;

namespace AudienceNetwork
{
    public delegate void FBInterstitialAdBridgeCallback();
    public delegate void FBInterstitialAdBridgeErrorCallback(string error);
}
