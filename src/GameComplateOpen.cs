/*
 * On enable, calls showChap on the Android activity and, in ad modes 1 and 3, raises
 * AdEvent.GameEndEvent.
 */
using UnityEngine;

public class GameComplateOpen : MonoBehaviour
{

    private void OnEnable()
    {
        Debug.Log("torsavo------GameComplateOpen---");
        new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity").Call("showChap");
        if (AdsManager.ggType == 1 || AdsManager.ggType == 3)
        {
            AdEvent.GameEndEvent();
        }
    }
}
