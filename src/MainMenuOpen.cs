/*
 * Raises AdEvent.MainMenuOpenEvent when enabled; an enabled AdEvent must be subscribed.
 */
using UnityEngine;

public class MainMenuOpen : MonoBehaviour {
	private void OnEnable(){
		AdEvent.MainMenuOpenEvent();
	}
}
