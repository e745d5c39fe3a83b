// Stand-in for the NGUI toolkit: the widgets (UIWidget, UILabel, UISprite, UITexture). They hold the
// text, colour, sprite name, texture and size that the scripts set; nothing draws.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum AspectRatioSource
	{
		Free,
		BasedOnWidth,
		BasedOnHeight
	}

	public Color color = Color.white;

	// With BasedOnWidth the height follows the width, with BasedOnHeight the width follows the height.
	public AspectRatioSource keepAspectRatio = AspectRatioSource.Free;

	public float aspectRatio = 1f;

	int mWidth = 100;

	int mHeight = 100;

	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}

	public int width
	{
		get { return mWidth; }
		set
		{
			mWidth = value;
			if (keepAspectRatio == AspectRatioSource.BasedOnWidth)
				mHeight = (int)System.Math.Round(value / aspectRatio);
		}
	}

	public int height
	{
		get { return mHeight; }
		set
		{
			mHeight = value;
			if (keepAspectRatio == AspectRatioSource.BasedOnHeight)
				mWidth = (int)System.Math.Round(value * aspectRatio);
		}
	}

	// Only a texture widget holds a texture.
	public virtual Texture mainTexture
	{
		get { return null; }
		set { }
	}

	public void SetDimensions(int w, int h)
	{
		mWidth = w;
		mHeight = h;
	}

	// There is no sprite atlas here, so the size stays as it is.
	public void MakePixelPerfect()
	{
	}
}

public class UILabel : UIWidget
{
	public enum Effect
	{
		None,
		Outline
	}

	public string text = string.Empty;

	public Effect effectStyle = Effect.None;
}

public class UISprite : UIWidget
{
	public string spriteName;
}

public class UITexture : UIWidget
{
	Texture mTexture;

	public override Texture mainTexture
	{
		get { return mTexture; }
		set { mTexture = value; }
	}
}
