// Stand-in for the NGUI toolkit: layout (UITable, UIGrid, UIScrollView, UIDragScrollView, UIAnchor).
// Nothing draws or scrolls, so these keep the settings the scripts give them and move nothing.
using UnityEngine;

public class UITable : MonoBehaviour
{
	// Set to lay the children out again at the next Update.
	public bool repositionNow;

	public void Reposition()
	{
		repositionNow = false;
	}

	void Update()
	{
		if (repositionNow)
			Reposition();
	}
}

public class UIGrid : MonoBehaviour
{
	public bool repositionNow;

	public void Reposition()
	{
		repositionNow = false;
	}

	void Update()
	{
		if (repositionNow)
			Reposition();
	}
}

public class UIScrollView : MonoBehaviour
{
	// Back to the start of the content: nothing has scrolled.
	public void ResetPosition()
	{
	}
}

public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;
}

public class UIAnchor : MonoBehaviour
{
	public Vector2 relativeOffset;
}
