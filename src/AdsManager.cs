/*
 * Persistent singleton that bridges the game to the Android activity for ads, toasts and exit, and
 * keeps the coin balance and rewarded-video state in PlayerPrefs. The ad mode ggType starts at 0
 * and changes only through setGGType. Modes 1–3 enable banners, reward buttons and interstitials,
 * and modes 1 and 2 also share the isGGShow cooldown flag between InterstitialPlay and VideoAd.
 * Update redraws the reward buttons from a daily counter and the FreeCoinsTime deadline, while
 * public handlers such as addCoinsHandler, addTimeHandler and setToast apply rewards or show
 * failure messages.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
public class AdsManager : MonoBehaviour
{
    public static AdsManager _instance;
    public static bool isSound = true;
    public static string Money = "coin1"; //本地保存金币
    /// <summary>
    /// PlayerPrefs key for today's count of rewarded videos. It is built once from the text before
    /// the first space of DateTime.Now.ToString(), which is the date in common cultures, so a new
    /// date gives a new key that starts at 0.
    /// </summary>
    public static string addMoneyByGG = "addMoneyByGG" + DateTime.Now.ToString().Split(' ')[0]; //本地看广告今日保存次数
    /// <summary>
    /// Ad mode, 0 until setGGType receives another value. Values 1, 2 and 3 switch ad features on,
    /// and 1 and 2 also apply the interstitial cooldown.
    /// </summary>
    public static int ggType = 0;
    public static int moreType = 0;
    public  static int MenuOpeningCount = 0;
    public static int SignOpeningCount = 0;
    public static int ShopOpeningCount = 0;
    public static int ModeOpeningCount = -1;
    /// <summary>
    /// Starts at -1 so the first increment lands on 0; AdEvent.LevelOpen relies on this.
    /// </summary>
    public static int LevelPanelOpeningCount = -1;
    public static int MissionOpeningCount = 0;
    public static int PasuedOpeningCount = 0;
    public static int GameEndOpeningCount = 0;
    public static int DrawLuckyOpeningCount = 0;
    public GameObject[] addMoneyGG1; //动态设置按钮,UI自动增加的
    public GameObject[] addMoneyGG2;
    public Text[] moneyTexts;

    /// <summary>
    /// Earliest moment the next rewarded video may be claimed, persisted as ticks under
    /// freeCoinsTimeString.
    /// </summary>
    private DateTime FreeCoinsTime;
    private string freeCoinsTimeString = "freeCoinsTime";
    /// <summary>
    /// Reward cooldown; with hours and minutes at 0, the next reward is 300 seconds after the
    /// last one.
    /// </summary>
    private int _timerMaxSeconds = 300;  // five minute cooldown
    private int _timerMaxHours = 0;
    private int _timerMaxMinutes = 0;
    private int _timerRemainingHours = 0;
    private int _timerRemainingMinutes = 0;
    private int _timerRemainingSeconds = 0;
    public Material car;
    public Material wjj;
    /// <summary>
    /// Cooldown flag for modes 1 and 2. It is cleared when an interstitial or an id-0 video is
    /// requested, and the isggShow60 coroutine sets it back.
    /// </summary>
    public static bool isGGShow = true;
    private static Dictionary<string, int> al;

    private void Awake()
    {
        // The first instance becomes _instance and survives scene loads; CreateAD looks up the
        // object name before creating another.
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        if (!PlayerPrefs.HasKey(addMoneyByGG))
        {
            PlayerPrefs.SetInt(addMoneyByGG, 0);
        }
        if (!PlayerPrefs.HasKey(freeCoinsTimeString))
        {
            // On first run the deadline is set to now, so the reward button is ready at once.
            PlayerPrefs.SetString(freeCoinsTimeString, DateTime.Now.Ticks.ToString());
        }
        // Convert.ToInt64 throws if the stored string is not a number.
        this.FreeCoinsTime = new DateTime(Convert.ToInt64(PlayerPrefs.GetString(freeCoinsTimeString)));

    }
    void Start()
    {
        if (!PlayerPrefs.HasKey(Money))
        {
            PlayerPrefs.SetInt(Money, 0);
        }

        PlayerPrefs.Save();
        // getgg runs two seconds later, after the setGGType("0") call below has already put the
        // manager in mode 0.
        Invoke("getgg",2);
        setGGType("0");
    }

    private void addListenerMoney(Button b)
    {
        // Clearing first keeps a single listener even though Update rebinds every button on every
        // frame.
        b.onClick.RemoveAllListeners();
        b.onClick.AddListener(addMoneyByClick);
    }


    private void Update()
    {
        updateAddMoneyButton(addMoneyGG1);
        updateAddCoinsButton(addMoneyGG2);
        // The balance labels are refreshed every 30th frame rather than every frame.
        if (Time.frameCount % 30 == 0)
        {
            for (var i = 0; i < moneyTexts.Length; i++)
            {
                if (moneyTexts[i])
                {
                    moneyTexts[i].text = PlayerPrefs.GetInt(Money, 0).ToString();
                }
            }
        }
    }

    /// <summary>
    /// A button is shown only in modes 1–3 while fewer than 3 rewards have been claimed today. It
    /// is clickable, with its Animator running, only after FreeCoinsTime has passed.
    /// </summary>
    private void updateAddCoinsButton(GameObject[] addMoneyGG2)
    {
        for (var i = 0; i < addMoneyGG2.Length; i++)
        {
            if (addMoneyGG2[i])
            {
                addListenerMoney(addMoneyGG2[i].GetComponent<Button>());
                if (ggType == 1 || ggType == 2 || ggType == 3) { 
                if (PlayerPrefs.GetInt(addMoneyByGG) < 3)
                {
                    _timerRemainingSeconds = (this.FreeCoinsTime - System.DateTime.Now).Seconds;
                    if ((this.FreeCoinsTime - System.DateTime.Now).TotalSeconds <= 0)
                    {
                        addMoneyGG2[i].GetComponent<Button>().interactable = true;
                        addMoneyGG2[i].GetComponent<Animator>().enabled = true;
                    }
                    else
                    {
                        addMoneyGG2[i].GetComponent<Button>().interactable = false;
                        addMoneyGG2[i].GetComponent<Animator>().enabled = false;
                    }

                    addMoneyGG2[i].SetActive(true);
                }
                else
                {
                    addMoneyGG2[i].SetActive(false);
                }
                }
                else
                {
                    addMoneyGG2[i].SetActive(false);
                    
                }
                 
            }
        }
    }

    private void updateAddMoneyButton(GameObject[] addMoneyGG)
    {

        // Each entry needs a Text as child 0 and a Button with an Animator as child 1; GetChild
        // throws if a child is missing.
        for (var i = 0; i < addMoneyGG1.Length; i++)
        {
            if (addMoneyGG1[i])
            {
                addListenerMoney(addMoneyGG1[i].transform.GetChild(1).GetComponent<Button>());
                if (ggType == 1 || ggType == 2 || ggType == 3) { 
                    if (PlayerPrefs.GetInt(addMoneyByGG) < 3)
                    {
                        this._timerRemainingHours = (this.FreeCoinsTime - System.DateTime.Now).Hours;
                        this._timerRemainingMinutes = (this.FreeCoinsTime - System.DateTime.Now).Minutes;
                        this._timerRemainingSeconds = (this.FreeCoinsTime - System.DateTime.Now).Seconds;
                        addMoneyGG1[i].SetActive(true);
                        if ((this.FreeCoinsTime - System.DateTime.Now).TotalSeconds <= 0)
                        {
                            addMoneyGG1[i].transform.GetChild(1).GetComponent<Button>().interactable = true;
                            addMoneyGG1[i].transform.GetChild(1).GetComponent<Animator>().enabled = true;
                            addMoneyGG1[i].transform.GetChild(0).GetComponent<Text>().text = "就绪";
                        }
                        else
                        {
                            addMoneyGG1[i].transform.GetChild(1).GetComponent<Animator>().enabled = false;
                            addMoneyGG1[i].transform.GetChild(1).GetComponent<Button>().interactable = false;
                            // The countdown shows only minutes and seconds. For example, 125
                            // seconds left gives "02:05". With the 300-second cooldown the hour
                            // part stays 0.
                            addMoneyGG1[i].transform.GetChild(0).GetComponent<Text>().text = string.Format("{0:00}:{1:00}",
                        this._timerRemainingMinutes, this._timerRemainingSeconds);
                        }
                    }
                    else
                    {
                        addMoneyGG1[i].SetActive(false);
                    }
                }
                else
                {
                    addMoneyGG1[i].SetActive(false);
                }
            }
        }
    }
    /// <summary>
    /// Clicking a reward button requests video id 1, which skips the cooldown check and shows the
    /// matching hint toast.
    /// </summary>
    public void addMoneyByClick()
    {
        VideoAd(1);
        print("-----addmoney-----");
    }
    /// <summary>
    /// Takes the id as a string. Ids 1–7 pick a failure toast, and any other id does nothing. Id 6
    /// also resumes the game by setting timeScale back to 1.
    /// </summary>
    public void setToast(string id)
    {
        print("------------setToast----------------"+id);
        switch (id) {
            case "1":
                Toast("未成功完整看完视频广告无法获得奖励!");
                break;
            case "2":
                Toast("未成功完整看完视频广告无法获得奖励!");
                break;
            case "3":
                Toast("未成功完整看完视频广告无法获得奖励!");
                break;
           case "4":
                Toast("未成功完整看完视频广告无法解锁!");
                break;
            case "5":
                Toast("未成功完整看完视频广告无法解锁!");
                break;
            case "6":
                Toast("未成功完整看完视频广告无法获得30秒时间!");
                Time.timeScale = 1;
                break;
            case "7":
                Toast("未成功完整看完视频广告无法获得奖励");
                break;
        }
    }
    public void addMoney(int money)
    {
        PlayerPrefs.SetInt(Money, PlayerPrefs.GetInt(Money) + money);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// Adds 30 to LevelManager.times and sets timeScale back to 1 so a paused level resumes.
    /// </summary>
    public void addTimeHandler()
    {
        LevelManager.times += 30;
        Toast("已成功获得加时30秒");
        Time.timeScale = 1;
    }
    public void setTimeOne()
    {
        Time.timeScale = 1;
    }
    public void addCoinsUnLimited()
    {
        VideoAd(2);
    }
    /// <summary>
    /// Lowering GameEndOpeningCount by one means that in mode 2 one more game end is needed before
    /// the next interstitial.
    /// </summary>
    public void addCoinsUnLimitedHandler()
    {
        PlayerPrefs.SetInt(Money, PlayerPrefs.GetInt(Money) + 500);
        Toast("成功领取500钞票!");
        GameEndOpeningCount -= 1;
    }
    /// <summary>
    /// Grants 5000 coins, counts one of today's 3 allowed rewards and restarts the cooldown. The
    /// new deadline is stored as ticks so Awake can restore it after a restart.
    /// </summary>
    public void addCoinsHandler()
    {
        print("------------addCoins---------500金币----");
        PlayerPrefs.SetInt(Money, PlayerPrefs.GetInt(Money) + 5000);
        PlayerPrefs.SetInt(addMoneyByGG, PlayerPrefs.GetInt(addMoneyByGG) + 1);
        Toast("签到成功额外赠送5000钞票!");
        // The next allowed time is now plus the cooldown.
        this.FreeCoinsTime = DateTime.Now.AddHours(this._timerMaxHours).AddMinutes(this._timerMaxMinutes).AddSeconds(this._timerMaxSeconds);
        print(DateTime.Now.Ticks.ToString());
        PlayerPrefs.SetString(freeCoinsTimeString, this.FreeCoinsTime.Ticks.ToString());
    }

    /*
     Anroid交互
     */
    public void getgg()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("getGGType");
    }
    /// <summary>
    /// int.Parse throws on a non-numeric id before ggType changes. For 1, 2 or 3, Banner starts
    /// after 1 second and repeats every 120 seconds, and every such call starts its own repeating
    /// schedule.
    /// </summary>
    public  void setGGType(string id)
    {
        ggType = int.Parse(id);
        print("----setGGType--------"+id);
        if (id.Equals("1")|| id.Equals("2") || id.Equals("3"))
        {
            print("banner");
            InvokeRepeating("Banner", 1, 120);
        }
    }
    public void setMoreType(string id)
    {
        print("-------moreType-------"+id);
        moreType = int.Parse(id);
    }
    /// <summary>
    /// Android toasts must be shown on the UI thread, so the call is posted through runOnUiThread,
    /// with props as the message and LENGTH_SHORT as the duration.
    /// </summary>
    public static void Toast(string props)
    {
        AndroidJavaClass AJC = new AndroidJavaClass("com.unity3d.player.UnityPlayer");//加载位于 unity团队为我们提供的插件 里面的 UnityPlayer 类
        AndroidJavaObject AJO = AJC.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaClass toast = new AndroidJavaClass("android.widget.Toast"); //安卓Toast类 
        AndroidJavaObject context = AJO.Call<AndroidJavaObject>("getApplicationContext"); //对应 AJO的 上下文 
        AJO.Call("runOnUiThread", new AndroidJavaRunnable(() =>
        {
            toast.CallStatic<AndroidJavaObject>("makeText", context, props, toast.GetStatic<int>("LENGTH_SHORT")).Call("show");
        }));
    }
    
    /// <summary>
    /// 皮肤广告
    /// </summary>
    /// <param name="id"></param>
    public void InterstitialPlaySkin(int id)
    {
        print("skin==="+id);
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        // The skin id is written to a static field of the activity's class before showadOfSkin is
        // called, so the Java side can read it.
        jo.SetStatic<int>("skinID", id);
        jo.Call("showadOfSkin");
    }
    /// <summary>
    /// Keeps the cooldown open for 60 seconds in mode 1 and 10 seconds in mode 2, then sets
    /// isGGShow back to true.
    /// </summary>
    IEnumerator isggShow60()
    {
        print("--------111-------");
        int seconds = 0;
        if (ggType == 1)
        {
            seconds = 60;
        }
        else if (ggType==2)
        {
            seconds = 10;
        }
        yield return new WaitForSeconds(seconds);
        isGGShow = true;
    }
    /// <summary>
    /// In modes 1 and 2, a request made during the cooldown returns without showing anything;
    /// otherwise it starts the cooldown. Modes 0 and 3 skip this gate. ggTP is written to the
    /// activity's static ggtp field before showad is called.
    /// </summary>
    public void InterstitialPlay(int ggTP=0)
    {
        if (ggType==1 || ggType == 2)
        {
            if (!isGGShow)
            {
                return;
            }
            else
            {
                isGGShow = false;
                StartCoroutine(isggShow60());
                print("--InterstitialPlay---isGGShow------" + isGGShow);
            }
        }
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.SetStatic<int>("ggtp",ggTP);
        jo.Call("showad");
    }

    private void clickGGByToast(int id)
    {
        switch (id)
        {
            case 1:
               Toast("完整观看视频广告可获得免费钞票奖励");
                break;
            case 2:
                Toast("完整观看视频广告可获得免费钞票奖励");
                break;
            case 3:
                Toast("完整观看视频广告可获得双倍签到奖励");
                break;
            case 4:
                Toast("完整观看视频广告三次即可解锁");
                break;
            case 5:
                Toast("完整观看视频广告三次即可解锁");
                break;
            case 6:
                Toast("完整观看视频广告即可获得加时30秒");
                break;
            case 7:
                Toast("完整观看视频广告即可获得奖励");
                break;
            default:
                break;

        }
    }
    /// <summary>
    /// Only id 0 shares the interstitial cooldown. Ids 1–7 go straight to the hint toast from
    /// clickGGByToast and then the video, with the id handed over in ggtp before showVideo.
    /// </summary>
    public void VideoAd(int id=0)
    {
        Debug.Log("torsavo---------1----" + id);
        if (id == 0) {
            if (ggType == 1 || ggType == 2)
            {
                if (!isGGShow)
                {
                    return;
                }
                else
                {
                    isGGShow = false;
                    StartCoroutine(isggShow60());
                }
            }
            print("--VideoAd---isGGShow------" + isGGShow.ToString());
        }
        clickGGByToast(id);
        AndroidJavaObject jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
        jo.SetStatic<int>("ggtp", id);
        jo.Call("showVideo");
    }
    public void exitgame()
    {
        print("exitgame");
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("exitGame");
    }
    /// <summary>
    /// setGGType repeats this every 120 seconds, and each call asks the activity for showBanner1.
    /// </summary>
    public void Banner()
    {
        print("Banner"+120);
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("showBanner1");
    }
    public void MoreGame()
    {
        print("MoreGame2222222");
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("MoreGame");
          
    }
}
