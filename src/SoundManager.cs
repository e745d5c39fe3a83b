using UnityEngine;

/// <summary>
/// The ground's UI music under the game-over screens: a base track, looped under a result and
/// played once under the continue offer, and short tracks over it (0 a win, 1 the result).
/// </summary>
public class SoundManager : MonoBehaviour
{
	public static SoundManager Instance;

	public AudioSource uiBaseBGM;

	public AudioSource[] uiSubBGM;

	void Awake()
	{
		Instance = this;
	}

	public void PlayUiBaseBGM(bool value)
	{
		uiBaseBGM.loop = value;
		uiBaseBGM.Play();
	}

	public void PlayUiSubBGM(int value)
	{
		uiSubBGM[value].Play();
	}

	public void StopUiBGM()
	{
		uiBaseBGM.Stop();
		foreach (AudioSource sub in uiSubBGM)
		{
			sub.Stop();
		}
	}
}
