/*
 * Checks the rules the jobs rest on: which ad mode asks for what, how long interstitials wait
 * after one, which screen openings count, when the reward buttons show, and how the reward
 * cooldown is kept across a restart. Each test builds on the base class's reset scene and Play,
 * and measures waits by the seconds handed to Engine.Frame.
 */
using System;
using UnityEngine;
using Xunit;

// The rules that the jobs rest on.
public class RuleTests : Scene
{
    /// <summary>
    /// Mode 0 asks no interstitial, banner or video over 130 s. Only exitGame and the showChap of
    /// the complete and pause screens reach the activity.
    /// </summary>
    [Fact]
    public void ModeZeroAsksNoAd()
    {
        Play("0");
        AdEvent.ShopOpenEvent();
        AdEvent.SignOpenEvent();
        AdEvent.LevelOpenEvent();
        AdEvent.LevelOpenEvent();
        AdEvent.MissionEvent();
        AdEvent.GameEndEvent();
        AdEvent.ExitEvent();
        Screen<GameComplateOpen>().gameObject.SetActive(true);
        Screen<PauseOpen>().gameObject.SetActive(true);
        Engine.Frame(130);
        Assert.Equal(new[] { "exitGame", "showChap", "showChap" }, Activity.Calls);
    }

    /// <summary>
    /// Play leaves the clock at 2 s. In mode 1 the shop ad at 2 s holds back a second one at 61 s,
    /// and the next one passes at 62 s, 60 s later; mode 2 does the same with 10 s.
    /// </summary>
    [Theory]
    [InlineData("1", 60)]
    [InlineData("2", 10)]
    public void InterstitialsWaitAfterAnAd(string mode, float wait)
    {
        Play(mode);
        AdEvent.ShopOpenEvent();
        Engine.Frame(wait - 1);
        AdEvent.ShopOpenEvent();
        Assert.Equal(1, Asked("showad"));
        Engine.Frame(1);
        AdEvent.ShopOpenEvent();
        Assert.Equal(2, Asked("showad"));
    }

    /// <summary>
    /// In mode 2 only every second game-end raise asks an ad. Opening the end screens leaves
    /// GameEndOpeningCount at 0, so they raise no game-end event.
    /// </summary>
    [Fact]
    public void GameEndInModeTwoAsksEverySecondRaiseAndTheEndScreensDoNotRaiseIt()
    {
        Play("2");
        AdEvent.GameEndEvent();
        Assert.Equal(0, Asked("showad"));
        AdEvent.GameEndEvent();
        Assert.Equal(1, Asked("showad"));
        Screen<GameComplateOpen>().gameObject.SetActive(true);
        Screen<GameFailOpen>().gameObject.SetActive(true);
        Assert.Equal(2, Asked("showChap"));
        Assert.Equal(0, AdsManager.GameEndOpeningCount);
    }

    /// <summary>
    /// Only the second level opening asks; a third, after more than the 60 s wait, still asks none.
    /// </summary>
    [Fact]
    public void LevelInModeOneAsksOnTheSecondOpeningOnly()
    {
        Play("1");
        AdEvent.LevelOpenEvent();
        Assert.Equal(0, Asked("showad"));
        AdEvent.LevelOpenEvent();
        Assert.Equal(1, Asked("showad"));
        Engine.Frame(61);
        AdEvent.LevelOpenEvent();
        Assert.Equal(1, Asked("showad"));
    }

    /// <summary>
    /// Mode 0 hides the reward GameObject and the coin button, and mode 3 shows them from the next
    /// frame. Three counted rewards in addMoneyByGG hide both again.
    /// </summary>
    [Fact]
    public void RewardButtonsShowInModesOneToThreeBelowTheDailyCap()
    {
        var ads = Play("0");
        Engine.Frame(0.1f);
        Assert.False(reward.activeSelf);
        Assert.False(coinsButton.gameObject.activeSelf);
        ads.gameObject.SendMessage("setGGType", "3");
        Engine.Frame(0.1f);
        Assert.True(reward.activeSelf);
        Assert.True(coinsButton.gameObject.activeSelf);
        PlayerPrefs.SetInt(AdsManager.addMoneyByGG, 3);
        Engine.Frame(0.1f);
        Assert.False(reward.activeSelf);
        Assert.False(coinsButton.gameObject.activeSelf);
    }

    [Fact]
    public void CooldownCountsFromTheRewardAndSurvivesARestart()
    {
        // freeCoinsTime holds, as DateTime ticks, when the cooldown ends. An hour ago reads as
        // ready, a reward sets it five minutes ahead, and a restart with it two minutes ahead
        // shows 02:00 or just under.
        PlayerPrefs.SetString("freeCoinsTime", DateTime.Now.AddHours(-1).Ticks.ToString());
        var ads = Play("1");
        Engine.Frame(0.1f);
        Assert.Equal("就绪", rewardLabel.text);
        ads.gameObject.SendMessage("addCoinsHandler");
        Engine.Frame(0.1f);
        Assert.Matches("0(5:00|4:5[0-9])", rewardLabel.text);
        Assert.False(rewardButton.interactable);

        // The old manager is switched off and _instance cleared, so the second boot makes a new
        // manager and Find, which skips inactive objects, returns it.
        ads.gameObject.SetActive(false);
        AdsManager._instance = null;
        PlayerPrefs.SetString("freeCoinsTime", DateTime.Now.AddMinutes(2).Ticks.ToString());
        Play("1");
        Engine.Frame(0.1f);
        Assert.Matches("0(2:00|1:5[0-9])", rewardLabel.text);
    }
}
