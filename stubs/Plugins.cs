// Stand-ins for the outside plugins the scripts call: AdMob for Android (logged, banners kept as
// shown or hidden, no ad fetched), Google Play billing (answers unpaid: every purchase fails, a frame later) and
// EasyMobileJoystick (a small working touch joystick).
using System;
using UnityEngine;

public enum AdMobAndroidAd { Banner, phone320x50, MMA_320x50 }
public enum AdMobAdPlacement { BottomCenter }

public static class AdMobAndroid
{
    public static bool BannerShown;
    public static void init(string unitId) => Engine.Log("admob: init");
    public static void requestInterstital(string unitId) => Engine.Log("admob: interstitial requested");
    public static void displayInterstital() => Engine.Log("admob: interstitial shown");

    public static void createBanner(AdMobAndroidAd type, AdMobAdPlacement placement)
    {
        BannerShown = true;
        Engine.Log("admob: banner created");
    }

    public static void destroyBanner()
    {
        BannerShown = false;
        Engine.Log("admob: banner destroyed");
    }
}

public static class AdMobAndroidManager
{
    public static event Action interstitialDismissingScreenEvent;
}

public static class GoogleIAB
{
    public static void init(string publicKey) => Engine.Log("billing: init");
    public static void queryInventory(string[] skus) => Engine.Log("billing: inventory asked");

    // Nothing can be bought here: every purchase is refused, at the next frame, as the service answers later.
    public static void purchaseProduct(string sku, string developerPayload) => Engine.later += () =>
    {
        Engine.Log("billing: purchase of " + sku + " refused");
        GoogleIABManager.Fail("billing is not available");
    };
}

public static class GoogleIABManager
{
    public static event Action<string> purchaseSucceededEvent;
    public static event Action<string> purchaseFailedEvent;
    internal static void Fail(string error) => purchaseFailedEvent?.Invoke(error);
}

/// <summary>A touch joystick: its zone is its GUITexture's pixelInset (screen pixels); a touch in the
/// zone sets position to the offset from the zone's centre, -1..1 on each axis.</summary>
public class EasyMobileJoystick : MonoBehaviour
{
    public Vector2 position;

    void Update()
    {
        position = new Vector2(0, 0);
        Rect zone = guiTexture.pixelInset;
        for (int i = 0; i < Input.touchCount; i++)
        {
            Vector2 p = Input.GetTouch(i).position;
            if (!zone.Contains(p)) continue;
            position = new Vector2((p.x - zone.x) / zone.width * 2 - 1, (p.y - zone.y) / zone.height * 2 - 1);
        }
    }
}
