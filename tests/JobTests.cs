/*
 * Checks each job of the ad scripts once, against the UnityEngine classes of the stubs folder.
 * Every test starts from the base constructor's reset scene. Most call Play with an ad mode, which
 * boots the scene, plays 2 s and clears the activity's call list, then raise events, activate
 * screens or send the activity's callbacks by SendMessage. Results are read from the recorded
 * activity calls, toasts and statics, from PlayerPrefs and Time, and from the UI fields the base
 * class builds. Time moves only through Engine.Frame, so each wait and throttle is checked by the
 * seconds passed to it.
 */
using System;
using UnityEngine;
using Xunit;

// One short test for each thing the scripts offer.
public class JobTests : Scene
{
    /// <summary>
    /// Booting a second CreateAD must not make a second manager. The one active object named
    /// AdsManager holds _instance, and the prefab's own copy never wakes. The getGGType ask falls
    /// due after more than 1.5 s and by 2 s.
    /// </summary>
    [Fact]
    public void StartsOnce()
    {
        var prefab = Boot();
        var second = Inactive("second");
        second.AddComponent<CreateAD>().ads = prefab;
        second.SetActive(true);

        var ads = GameObject.Find("AdsManager");
        Assert.Same(ads.GetComponent<AdsManager>(), AdsManager._instance);
        Assert.NotSame(prefab.GetComponent<AdsManager>(), AdsManager._instance);
        // The -1 default would show if the key were missing, so 0 means booting stored it.
        Assert.Equal(0, PlayerPrefs.GetInt(AdsManager.addMoneyByGG, -1));
        Assert.True(PlayerPrefs.HasKey("freeCoinsTime"));
        Engine.Frame(1.5f);
        // No coins are stored and nothing is asked of the activity in the first 1.5 s.
        Assert.Equal(0, PlayerPrefs.GetInt("coin1", -1));
        Assert.Empty(Activity.Calls);
        Engine.Frame(0.5f);
        Assert.Equal(1, Asked("getGGType"));
    }

    /// <summary>
    /// In mode 2 a banner is asked within 1 s of the answer. Since Play left the clock at 2 s, the
    /// second comes only in the frame that reaches 123 s, about two minutes after the first.
    /// </summary>
    [Fact]
    public void AdModeAsksBanners()
    {
        Play("2");
        Engine.Frame(1);
        Assert.Equal(1, Asked("showBanner1"));
        Engine.Frame(119);
        Assert.Equal(1, Asked("showBanner1"));
        Engine.Frame(1);
        Assert.Equal(2, Asked("showBanner1"));
        // setMoreType parses its string argument into the static moreType.
        AdsManager._instance.gameObject.SendMessage("setMoreType", "1");
        Assert.Equal(1, AdsManager.moreType);
    }

    /// <summary>
    /// Mode 3 holds no interstitial back: five of the seven events ask showad with no time between
    /// them, while the main-menu and mode events ask none, and ggtp is left at 0.
    /// </summary>
    [Fact]
    public void ScreenEventsRouteInterstitials()
    {
        Play("3");
        AdEvent.MainMenuOpenEvent();
        AdEvent.ModeOpenEvent();
        Assert.Equal(0, Asked("showad"));
        AdEvent.ShopOpenEvent();
        AdEvent.SignOpenEvent();
        AdEvent.LevelOpenEvent();
        AdEvent.MissionEvent();
        AdEvent.GameEndEvent();
        Assert.Equal(5, Asked("showad"));
        Assert.Equal(0, Activity.Statics["ggtp"]);
    }

    [Fact]
    public void ScreensRaiseTheirEvents()
    {
        // Enabling and then disabling the object that carries both menu scripts raises
        // MainMenuOpenEvent twice.
        Play("3");
        var menuRaised = 0;
        AdEvent.MainMenuOpenEvent += () => menuRaised++;
        var menu = Screen<MainMenuOpen>().gameObject;
        menu.AddComponent<MainMenuDisEnable>();
        menu.SetActive(true);
        menu.SetActive(false);
        Assert.Equal(2, menuRaised);

        Screen<MissionOpen>().gameObject.SetActive(true);
        Assert.Equal(1, Asked("showad"));
        // The two end screens together ask showChap twice and add two showad. The pause screen
        // asks showChap at once, but its showad comes only after a frame has passed.
        Screen<GameComplateOpen>().gameObject.SetActive(true);
        Screen<GameFailOpen>().gameObject.SetActive(true);
        Assert.Equal(2, Asked("showChap"));
        Assert.Equal(3, Asked("showad"));
        Screen<PauseOpen>().gameObject.SetActive(true);
        Assert.Equal(3, Asked("showChap"));
        Assert.Equal(3, Asked("showad"));
        Engine.Frame(0.1f);
        Assert.Equal(4, Asked("showad"));
    }

    /// <summary>
    /// In mode 1 the exit event asks exitGame at once; its ad comes in the next frame, 0.1 s later.
    /// </summary>
    [Fact]
    public void ExitAsksExitGameThenAnAd()
    {
        Play("1");
        AdEvent.ExitEvent();
        Assert.Equal(new[] { "exitGame" }, Activity.Calls);
        Engine.Frame(0.1f);
        Assert.Equal(new[] { "exitGame", "showad" }, Activity.Calls);
    }

    [Fact]
    public void RewardButtonTakesAVideoThenCoolsDown()
    {
        // With no reward stored yet, the button starts ready, animated and clickable, and the coin
        // button in addMoneyGG2 is clickable too.
        Play("1");
        Engine.Frame(0.1f);
        Assert.True(reward.activeSelf);
        Assert.Equal("就绪", rewardLabel.text);
        Assert.True(rewardButton.interactable);
        Assert.True(rewardButton.GetComponent<Animator>().enabled);
        Assert.True(coinsButton.interactable);

        AdEvent.ShopOpenEvent(); // the interstitial throttle now holds; the click is not held by it
        // The click toasts its hint, asks showVideo and sets ggtp to 1, where the unlimited-coin
        // video sets 2.
        rewardButton.onClick.Invoke();
        Assert.Equal("完整观看视频广告可获得免费钞票奖励", Activity.Toasts[0]);
        Assert.Equal(1, Asked("showVideo"));
        Assert.Equal(1, Activity.Statics["ggtp"]);

        // addCoinsHandler is the activity's call for a fully watched video. It adds 5000 coins to
        // an empty store, counts one reward in addMoneyByGG and toasts.
        GameObject.Find("AdsManager").SendMessage("addCoinsHandler");
        Assert.Equal(5000, PlayerPrefs.GetInt("coin1"));
        Assert.Equal(1, PlayerPrefs.GetInt(AdsManager.addMoneyByGG));
        Assert.Equal("签到成功额外赠送5000钞票!", Activity.Toasts[1]);
        // The next frame shows the cooldown as mm:ss between 04:00 and 05:59, and turns off the
        // button, its Animator and the coin button.
        Engine.Frame(0.1f);
        Assert.Matches("0[45]:[0-5][0-9]", rewardLabel.text);
        Assert.False(rewardButton.interactable);
        Assert.False(rewardButton.GetComponent<Animator>().enabled);
        Assert.False(coinsButton.interactable);
    }

    /// <summary>
    /// The unlimited-coin callback adds 500 coins to an empty store and resets GameEndOpeningCount
    /// from 1 to 0.
    /// </summary>
    [Fact]
    public void UnlimitedCoins()
    {
        var ads = Play("1");
        ads.addCoinsUnLimited();
        Assert.Equal(1, Asked("showVideo"));
        Assert.Equal(2, Activity.Statics["ggtp"]);
        AdsManager.GameEndOpeningCount = 1;
        ads.gameObject.SendMessage("addCoinsUnLimitedHandler");
        Assert.Equal(500, PlayerPrefs.GetInt("coin1"));
        Assert.Equal("成功领取500钞票!", Activity.Toasts[^1]);
        Assert.Equal(0, AdsManager.GameEndOpeningCount);
    }

    /// <summary>
    /// The extra-time callback sets LevelManager.times to 30 and resumes a paused game by putting
    /// timeScale back to 1; setTimeOne resumes it on its own.
    /// </summary>
    [Fact]
    public void ExtraTime()
    {
        var ads = Play("1");
        Time.timeScale = 0;
        ads.gameObject.SendMessage("addTimeHandler");
        Assert.Equal(30, LevelManager.times);
        Assert.Equal("已成功获得加时30秒", Activity.Toasts[0]);
        Assert.Equal(1, Time.timeScale);
        Time.timeScale = 0;
        ads.gameObject.SendMessage("setTimeOne");
        Assert.Equal(1, Time.timeScale);
    }

    /// <summary>
    /// Code 4 toasts and leaves the game paused; code 6, the failed extra-time video, toasts and
    /// resumes it.
    /// </summary>
    [Fact]
    public void FailedVideoToasts()
    {
        var ads = Play("1");
        Time.timeScale = 0;
        ads.gameObject.SendMessage("setToast", "4");
        Assert.Equal("未成功完整看完视频广告无法解锁!", Activity.Toasts[0]);
        Assert.Equal(0, Time.timeScale);
        ads.gameObject.SendMessage("setToast", "6");
        Assert.Equal("未成功完整看完视频广告无法获得30秒时间!", Activity.Toasts[1]);
        Assert.Equal(1, Time.timeScale);
    }

    /// <summary>
    /// In mode 2 a second kind-0 video right after the first is held, and neither one toasts; 10 s
    /// later one is asked again. Kind 3 then toasts its hint and still asks showVideo with no time
    /// passed, so the last call is showVideo, after the toast's own two calls.
    /// </summary>
    [Fact]
    public void PlainVideoIsThrottledAndHinted()
    {
        var ads = Play("2");
        ads.VideoAd(0);
        ads.VideoAd(0);
        Assert.Equal(1, Asked("showVideo"));
        Assert.Empty(Activity.Toasts);
        Engine.Frame(10);
        ads.VideoAd(0);
        Assert.Equal(2, Asked("showVideo"));
        ads.VideoAd(3);
        Assert.Equal("完整观看视频广告可获得双倍签到奖励", Activity.Toasts[0]);
        Assert.Equal("showVideo", Activity.Calls[^1]);
    }

    /// <summary>
    /// Play left frameCount at 1, and the coin text is rewritten only on frames whose count divides
    /// by 30. So 70 shows at frame 30, and the 5 added after it is still unseen at frame 31.
    /// </summary>
    [Fact]
    public void CoinsShowEveryThirtiethFrame()
    {
        var ads = Play("0");
        ads.addMoney(70);
        while (Time.frameCount < 29) Engine.Frame(0.02f);
        Assert.Null(coins.text);
        Engine.Frame(0.02f);
        Assert.Equal("70", coins.text);
        ads.addMoney(5);
        Engine.Frame(0.02f);
        Assert.Equal("70", coins.text);
    }

    /// <summary>
    /// The skin ad sets the activity's skinID static to 4 and makes showadOfSkin its only call.
    /// </summary>
    [Fact]
    public void SkinAd()
    {
        Play("1").InterstitialPlaySkin(4);
        Assert.Equal(4, Activity.Statics["skinID"]);
        Assert.Equal(new[] { "showadOfSkin" }, Activity.Calls);
    }

    [Fact]
    public void MoreGames()
    {
        Play("1").MoreGame();
        Assert.Equal(new[] { "MoreGame" }, Activity.Calls);
    }

    /// <summary>
    /// Toast needs no boot: it fetches the application context and shows the toast through
    /// runOnUiThread, which this activity runs at once.
    /// </summary>
    [Fact]
    public void ToastRunsOnTheUiThread()
    {
        AdsManager.Toast("你好");
        Assert.Equal(new[] { "getApplicationContext", "runOnUiThread" }, Activity.Calls);
        Assert.Equal(new[] { "你好" }, Activity.Toasts);
    }
}
