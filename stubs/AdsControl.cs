/*
 * Stand-in for the ad network's front: no ad network is reached here. It sits in the GamePlay scene,
 * is reached through Instance, and showAds only logs that an ad was shown.
 */
using UnityEngine;

public class AdsControl : MonoBehaviour
{
    public static AdsControl Instance;

    void Awake()
    {
        Instance = this;
    }

    public void showAds()
    {
        Debug.Log("Ad shown (stand-in)");
    }
}
