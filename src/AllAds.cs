/*
 * Declares an empty behaviour class with no fields or methods of its own.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;

public class AllAds : MonoBehaviour {
}
