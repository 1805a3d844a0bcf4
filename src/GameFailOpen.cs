/*
 * On enable, calls showChap on the Android activity and, in modes 1 and 3, raises
 * AdEvent.GameEndEvent.
 */
using UnityEngine;

public class GameFailOpen : MonoBehaviour
{

    private void OnEnable()
    {
        Debug.Log("torsavo------GameFailOpen---");
        new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity").Call("showChap");
        if (AdsManager.ggType == 1 || AdsManager.ggType == 3)
        {
            AdEvent.GameEndEvent();
        }
    }
}
