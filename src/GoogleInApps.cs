/*
 * An empty Unity component whose only dependency is the ads namespace import.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class GoogleInApps : MonoBehaviour
{
}
