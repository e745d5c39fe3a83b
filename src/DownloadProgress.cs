using UnityEngine;

/// <summary>
/// The asset download's progress popup: which file of how many, the megabytes so far, and a bar.
/// </summary>
public class DownloadProgress : MonoBehaviour
{
	public UILabel descLabel;
	public UISprite bar;
	/// <summary>
	/// The bar's width when full.
	/// </summary>
	public int barWidth = 500;

	public void SetDesc(int current, int count, float size, float currentSize)
	{
		descLabel.text = "Downloading " + current + " of " + count + " (" + currentSize.ToString("0.00") + " MB of " + size.ToString("0.00") + " MB)";
	}

	/// <summary>
	/// value: 0 to 1.
	/// </summary>
	public void SetProgress(float value)
	{
		bar.width = (int)(barWidth * value);
	}
}
