/*
 * Raises AdEvent.MainMenuOpenEvent when disabled; an enabled AdEvent must be subscribed.
 */
using UnityEngine;

public class MainMenuDisEnable : MonoBehaviour {
	private void OnDisable(){
		AdEvent.MainMenuOpenEvent();
	}
}
