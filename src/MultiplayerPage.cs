using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// SKELETON: to be written for real by its issue.
public class MultiplayerPage : MonoBehaviour {
	public void ShowMe(bool isTrue) {}
	public void OpenLobbyForRematch() {}
}
