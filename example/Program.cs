// The start: plays the engine's and the activity's part for the scripts, on the stand-in in
// stubs/UnityEngine. Usage: dotnet run --project example -- MODE (the ad mode the activity answers, 0 to 3).
using System;
using UnityEngine;
using UnityEngine.UI;

var mode = args.Length > 0 ? args[0] : "1";

GameObject Inactive(string name)
{
    var g = new GameObject(name);
    g.SetActive(false);
    return g;
}

GameObject Screen<T>(string name) where T : Component, new()
{
    var g = Inactive(name);
    g.AddComponent<T>();
    return g;
}

// The first scene: the ads prefab with one coin Text and one reward button (child 0 a Text,
// child 1 a Button with an Animator), AdEvent and CreateAD on one object, and the screens, off.
var prefab = Inactive("ads");
var manager = prefab.AddComponent<AdsManager>();
var coins = new GameObject("coins").AddComponent<Text>();
var reward = new GameObject("reward");
var label = new GameObject("label").AddComponent<Text>();
label.transform.SetParent(reward.transform);
var button = new GameObject("button").AddComponent<Button>();
button.gameObject.AddComponent<Animator>();
button.transform.SetParent(reward.transform);
manager.moneyTexts = new[] { coins };
manager.addMoneyGG1 = new[] { reward };
manager.addMoneyGG2 = new GameObject[0];

var root = Inactive("root");
root.AddComponent<AdEvent>();
root.AddComponent<CreateAD>().ads = prefab;
var menu = Screen<MainMenuOpen>("main menu");
menu.AddComponent<MainMenuDisEnable>();
var screens = new[] { menu, Screen<MissionOpen>("mission"), Screen<PauseOpen>("pause"),
    Screen<GameComplateOpen>("game complete"), Screen<GameFailOpen>("game fail") };
root.SetActive(true);

// The activity answers getGGType with the mode.
for (var i = 0; i < 20 || !Activity.Calls.Contains("getGGType"); i++) Engine.Frame(0.1f);
GameObject.Find("AdsManager").SendMessage("setGGType", mode);

foreach (var screen in screens)
{
    screen.SetActive(true);
    Engine.Frame(0.1f);
    screen.SetActive(false);
}

if (reward.activeSelf)
{
    button.onClick.Invoke();
    // A fully watched video.
    if (Activity.Calls.Contains("showVideo")) GameObject.Find("AdsManager").SendMessage("addCoinsHandler");
}

for (var i = 0; i < 30; i++) Engine.Frame(1f / 30);
Console.WriteLine("coins: " + coins.text + ", reward button: " + (reward.activeSelf ? label.text : "hidden"));
