using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// SKELETON: to be written for real by its issue.
public class ServerManager : MonoBehaviour {
	public static ServerManager Instance;
	public void Connect() {}
	public void Disconnect() {}
	public void ExitRoom() {}
	public void RematchRoom() {}
}
