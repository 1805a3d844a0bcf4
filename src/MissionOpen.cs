/*
 * Raises AdEvent.MissionEvent when enabled; an enabled AdEvent must be subscribed.
 */
using UnityEngine;

public class MissionOpen : MonoBehaviour
{
    private void OnEnable()
    {
        AdEvent.MissionEvent();
    }
}
