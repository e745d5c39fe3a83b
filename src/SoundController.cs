using UnityEngine;

/// <summary>
/// Mutes the ground's music and sound effects; the values are the on-states that SettingsPrefs
/// holds (true: heard).
/// </summary>
public class SoundController : MonoBehaviour
{
	public static SoundController Instance;

	public AudioSource[] music;

	public AudioSource[] sfx;

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		MuteMusic(SettingsPrefs.musicState);
		MuteSFX(SettingsPrefs.sfxState);
	}

	public void MuteMusic(bool value)
	{
		foreach (AudioSource source in music)
		{
			source.mute = !value;
		}
	}

	public void MuteSFX(bool value)
	{
		foreach (AudioSource source in sfx)
		{
			source.mute = !value;
		}
	}
}
