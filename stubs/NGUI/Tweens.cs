// Stand-in for the NGUI toolkit: the tweens (UITweener, TweenAlpha, TweenScale, TweenPosition).
// Nothing animates: playing a tween sets its end value at once and runs onFinished.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float delay;

	public List<EventDelegate> onFinished = new List<EventDelegate>();

	public void PlayForward()
	{
		Sample(true);
		EventDelegate.Execute(onFinished);
	}

	public void PlayReverse()
	{
		Sample(false);
		EventDelegate.Execute(onFinished);
	}

	public void ResetToBeginning()
	{
		Sample(false);
	}

	// The value now becomes the start (from).
	public abstract void SetStartToCurrentValue();

	// Puts the end value (to) or the start value (from) on the object.
	protected abstract void Sample(bool atEnd);
}

public class TweenAlpha : UITweener
{
	public float from = 1f;

	public float to = 1f;

	// The widget on the same object, if any.
	UIWidget widget
	{
		get { return GetComponent<UIWidget>(); }
	}

	public override void SetStartToCurrentValue()
	{
		if (widget != null)
			from = widget.alpha;
	}

	protected override void Sample(bool atEnd)
	{
		if (widget != null)
			widget.alpha = atEnd ? to : from;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;

	public Vector3 to = Vector3.one;

	public override void SetStartToCurrentValue()
	{
		from = transform.localScale;
	}

	protected override void Sample(bool atEnd)
	{
		transform.localScale = atEnd ? to : from;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;

	public Vector3 to;

	public override void SetStartToCurrentValue()
	{
		from = transform.localPosition;
	}

	protected override void Sample(bool atEnd)
	{
		transform.localPosition = atEnd ? to : from;
	}
}
