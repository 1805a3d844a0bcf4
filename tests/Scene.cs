using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scripts' statics and the stand-in are shared, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test begins from a clean state and builds the first scene as the game lays it out.
public abstract class Scene
{
    protected GameObject reward;
    protected Button rewardButton, coinsButton;
    protected Text coins, rewardLabel;

    protected Scene()
    {
        Engine.Reset();
        AdsManager._instance = null;
        AdsManager.isGGShow = true;
        AdsManager.ggType = AdsManager.moreType = AdsManager.MenuOpeningCount = AdsManager.SignOpeningCount = AdsManager.ShopOpeningCount = 0;
        AdsManager.MissionOpeningCount = AdsManager.PasuedOpeningCount = AdsManager.GameEndOpeningCount = AdsManager.DrawLuckyOpeningCount = 0;
        AdsManager.ModeOpeningCount = AdsManager.LevelPanelOpeningCount = -1;
        foreach (var f in typeof(AdEvent).GetFields(BindingFlags.Public | BindingFlags.Static)) f.SetValue(null, null);
        LevelManager.times = 0;
        reward = new GameObject("reward");
        rewardLabel = Child<Text>(reward);
        rewardButton = Child<Button>(reward);
        rewardButton.gameObject.AddComponent<Animator>();
        coinsButton = new GameObject("coinsButton").AddComponent<Button>();
        coinsButton.gameObject.AddComponent<Animator>();
        coins = new GameObject("coins").AddComponent<Text>();
    }

    static T Child<T>(GameObject parent) where T : Component, new()
    {
        var c = new GameObject(typeof(T).Name).AddComponent<T>();
        c.transform.SetParent(parent.transform);
        return c;
    }

    protected static GameObject Inactive(string name)
    {
        var g = new GameObject(name);
        g.SetActive(false);
        return g;
    }

    // CreateAD and AdEvent on one object, the ads prefab with one coin Text, the reward button in
    // addMoneyGG1 and an empty slot beside a button in addMoneyGG2.
    protected GameObject Boot()
    {
        var prefab = Inactive("ads");
        var manager = prefab.AddComponent<AdsManager>();
        manager.moneyTexts = new[] { coins };
        manager.addMoneyGG1 = new[] { reward };
        manager.addMoneyGG2 = new GameObject[] { null, coinsButton.gameObject };
        var root = Inactive("root");
        root.AddComponent<AdEvent>();
        root.AddComponent<CreateAD>().ads = prefab;
        root.SetActive(true);
        return prefab;
    }

    // Boots, plays 2 s for getGGType, and answers it as the activity does.
    protected AdsManager Play(string mode)
    {
        Boot();
        Engine.Frame(2);
        GameObject.Find("AdsManager").SendMessage("setGGType", mode);
        Activity.Calls.Clear();
        return AdsManager._instance;
    }

    protected static int Asked(string call) => Activity.Calls.Count(c => c == call);

    protected static T Screen<T>() where T : Component, new() => Inactive(typeof(T).Name).AddComponent<T>();
}
