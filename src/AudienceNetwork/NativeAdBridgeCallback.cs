/*
 * Public native ad callbacks: a plain one, one with an error message, and one with a boolean
 * validation result.
 */
using UnityEngine;

namespace AudienceNetwork
{
    public delegate void FBNativeAdBridgeCallback();
    public delegate void FBNativeAdBridgeErrorCallback(string error);
    public delegate void FBNativeAdHandlerValidationCallback(bool success);
}
