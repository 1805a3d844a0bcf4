/*
 * Raises AdEvent.PauesEvent when enabled; an enabled AdEvent must be subscribed.
 */
using UnityEngine;

public class PauseOpen : MonoBehaviour
{
    private void OnEnable()
    {
        AdEvent.PauesEvent();
    }
}
