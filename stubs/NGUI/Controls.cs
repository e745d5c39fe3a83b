// Stand-in for the NGUI toolkit: the controls (UIButtonColor, UIButton, UIToggle, UIInput) and
// UICamera, whose Tap is the host's touch: there is no screen to touch here.
using System.Collections.Generic;
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
	public enum State
	{
		Normal,
		Disabled
	}

	public State state = State.Normal;
}

public class UIButton : UIButtonColor
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
}

public class UIToggle : MonoBehaviour
{
	// The enabled toggles, where a group member looks for the others of its group.
	static List<UIToggle> list = new List<UIToggle>();

	// The toggle whose onChange is running.
	public static UIToggle current;

	// 0: a checkbox. Otherwise a radio group: turning one on turns the others of the group off.
	public int group;

	bool mValue;

	public List<EventDelegate> onChange = new List<EventDelegate>();

	public bool value
	{
		get { return mValue; }
		set
		{
			if (mValue == value)
				return;
			mValue = value;
			if (value && group != 0)
			{
				foreach (UIToggle other in list.ToArray())
				{
					if (other != this && other.group == group)
						other.value = false;
				}
			}
			UIToggle previous = current;
			current = this;
			EventDelegate.Execute(onChange);
			current = previous;
		}
	}

	void OnEnable()
	{
		list.Add(this);
	}

	void OnDisable()
	{
		list.Remove(this);
	}
}

public class UIInput : MonoBehaviour
{
	// The text typed in (the host's `type` command sets it).
	public string value = string.Empty;
}

public class UICamera : MonoBehaviour
{
	// The object last tapped.
	public static GameObject selectedObject;

	// The host's tap on go. A disabled collider takes no touch. A toggle (unless disabled) takes its
	// new value: a checkbox flips, a group member turns on; then a button runs its onClick. An
	// exception in them is logged and the game goes on, as in Unity.
	public static void Tap(GameObject go)
	{
		Collider collider = go.GetComponent<Collider>();
		if (collider != null && !collider.enabled)
			return;
		selectedObject = go;
		try
		{
			UIToggle toggle = go.GetComponent<UIToggle>();
			if (toggle != null && toggle.enabled)
				toggle.value = toggle.group != 0 || !toggle.value;
			UIButton button = go.GetComponent<UIButton>();
			if (button != null && button.enabled)
				EventDelegate.Execute(button.onClick);
		}
		catch (System.Exception e)
		{
			Debug.LogException(e);
		}
	}
}
