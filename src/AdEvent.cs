/*
 * Routes game UI moments to interstitial ads. Nine static Action fields act as global hooks that
 * small trigger scripts invoke. An enabled AdEvent subscribes its handlers in OnEnable and removes
 * them in OnDisable, so the fields are null whenever no instance is enabled, and invoking them
 * then throws. Each handler raises a per-screen counter in AdsManager and, depending on
 * AdsManager.ggType, calls AdsManager._instance.InterstitialPlay, which applies its own cooldown
 * in modes 1 and 2.
 */
using System;
using UnityEngine;

public class AdEvent : MonoBehaviour
{
    public static Action MainMenuOpenEvent;
    public static Action ShopOpenEvent;
    public static Action SignOpenEvent;
    public static Action ModeOpenEvent;
    public static Action LevelOpenEvent;
    public static Action ExitEvent;
    public static Action PauesEvent;
    public static Action MissionEvent;
    public static Action GameEndEvent;

    /// <summary>
    /// Pairing += here with -= in OnDisable keeps one copy of each handler per enabled instance, so
    /// disabling and re-enabling the object does not stack duplicate calls.
    /// </summary>
    private void OnEnable()
    {
        MainMenuOpenEvent += MenuOpen;
        ShopOpenEvent += ShopOpen;
        SignOpenEvent += SignOpen;
        ModeOpenEvent += ModeOpen;
        LevelOpenEvent += LevelOpen;
        ExitEvent += exit;
        PauesEvent += Pause;
        MissionEvent += Mission;
        GameEndEvent += GameEnd;
    }
    private void OnDisable()
    {
        MainMenuOpenEvent -= MenuOpen;
        ShopOpenEvent -= ShopOpen;
        SignOpenEvent -= SignOpen;
        ModeOpenEvent -= ModeOpen;
        LevelOpenEvent -= LevelOpen;
        ExitEvent -= exit;
        PauesEvent -= Pause;
        MissionEvent -= Mission;
        GameEndEvent -= GameEnd;

    }
    /// <summary>
    /// Modes 1 and 3 play an ad on every call. Mode 2 plays one on every second call: the counter
    /// goes 0→1 with no ad, then 1→2, which plays the ad and resets it to 0. Any other mode only
    /// counts.
    /// </summary>
    public void GameEnd()
    {
        AdsManager.GameEndOpeningCount++;
        if (AdsManager.ggType == 1)
        {
            AdsManager.GameEndOpeningCount = 0;
            AdsManager._instance.InterstitialPlay();

        }
        if (AdsManager.ggType == 2)
        {
            if (AdsManager.GameEndOpeningCount >= 2)
            {
                AdsManager.GameEndOpeningCount = 0;
                AdsManager._instance.InterstitialPlay();
            }

        }
        if (AdsManager.ggType == 3)
        {
            AdsManager.GameEndOpeningCount = 0;
            AdsManager._instance.InterstitialPlay();
        }
    }
    public void Mission()
    {
        AdsManager.MissionOpeningCount++;
        if (AdsManager.ggType == 1)
        {
            AdsManager.MissionOpeningCount = 0;
            AdsManager._instance.InterstitialPlay();
        }
        if (AdsManager.ggType == 2)
        {
            AdsManager.MissionOpeningCount = 0;
            AdsManager._instance.InterstitialPlay();
        }
        if (AdsManager.ggType == 3)
        {
            AdsManager.MissionOpeningCount = 0;
            AdsManager._instance.InterstitialPlay();
        }
    }
    public void Pause()
    {
        print("------Pause--------");
        // showChap is called on the current Android activity before any ad logic, whatever ggType
        // is.
        new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity").Call("showChap");
        AdsManager.PasuedOpeningCount++;
        // Invoke by name with zero delay hands showGG to Unity's scheduler instead of calling
        // InterstitialPlay inline.
        if (AdsManager.ggType == 1)
        {
            Invoke("showGG", 0);
        }
        if (AdsManager.ggType == 2)
        {
            AdsManager.PasuedOpeningCount = 0;
            Invoke("showGG", 0);
        }
        if (AdsManager.ggType == 3)
        {
            AdsManager.PasuedOpeningCount = 0;
            Invoke("showGG", 0);
        }
    }
    public void exit()
    {
        // The activity's exitGame is called first; the interstitial for modes 1–3 is scheduled
        // afterwards through showGG.
        AdsManager._instance.exitgame();
        if (AdsManager.ggType == 1 || AdsManager.ggType == 2 || AdsManager.ggType == 3)
        {
            Invoke("showGG", 0);
            print("------exit--------");
        }
    }
    void showGG()
    {
        AdsManager._instance.InterstitialPlay();
    }
    public void LevelOpen()
    {
        // The counter starts at -1. In mode 1 only the call that makes it exactly 1 plays an ad:
        // the first call reaches 0, the second reaches 1 and plays, and later calls climb past 1.
        // Modes 2 and 3 play on every call and pin the counter at 1.
        AdsManager.LevelPanelOpeningCount += 1;
        if (AdsManager.ggType == 1 && AdsManager.LevelPanelOpeningCount == 1)
        {
            AdsManager.LevelPanelOpeningCount = 1;
            AdsManager._instance.InterstitialPlay();

        }
        else if (AdsManager.ggType == 3 || AdsManager.ggType == 2)
        {
            AdsManager.LevelPanelOpeningCount = 1;
            AdsManager._instance.InterstitialPlay();
        }

    }
    public void ModeOpen()
    {

    }

    public void SignOpen()
    {

        // Modes 1–3 play an ad on every call and set the counter back to 1 after counting.
        AdsManager.SignOpeningCount += 1;
        if (AdsManager.ggType == 1)
        {
            AdsManager.SignOpeningCount = 1;
            AdsManager._instance.InterstitialPlay();
        }
        else if (AdsManager.ggType == 3 || AdsManager.ggType == 2)
        {
            AdsManager.SignOpeningCount = 1;
            AdsManager._instance.InterstitialPlay();
        }
    }
    public void ShopOpen()
    {
        AdsManager.ShopOpeningCount += 1;
        if (AdsManager.ggType == 1)
        {
            AdsManager.ShopOpeningCount = 0;
            AdsManager._instance.InterstitialPlay();
        }
        else if (AdsManager.ggType == 2)
        {
            AdsManager.ShopOpeningCount = 0;
            AdsManager._instance.InterstitialPlay();
        }
        else if (AdsManager.ggType == 3)
        {
            AdsManager.ShopOpeningCount = 0;
            AdsManager._instance.InterstitialPlay();
        }
    }
    public void MenuOpen()
    {

    }

}
