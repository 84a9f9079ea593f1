/*
 * Plays sound effects through four AudioSource components that Start adds to its own object.
 * PlaySE takes a clip from seClips by index, scales a 0..100 volume to 0..1 (50 gives 0.5) and
 * plays it on the chosen channel; Start must run first, and index and channel must lie within
 * their arrays.
 */
using UnityEngine;

/// <summary>
/// 音效：plays the sound clips through a few channels.
/// </summary>
public class MusicManager : MonoBehaviour {
	public const int BUTTON_CLICK_SE = 0;
	const int CHANNEL_NUM = 4;

	public AudioClip[] seClips;

	AudioSource[] _channels;
	private static MusicManager _instance;

	void Start () {
		_instance = this;
		_channels = new AudioSource[CHANNEL_NUM];
		for (int i = 0; i < CHANNEL_NUM; i++)
			_channels[i] = gameObject.AddComponent<AudioSource>();
	}

	public static MusicManager GetInstance(){
		return _instance;
	}

	public void PlayButtonClickSound()
	{
		PlaySE(BUTTON_CLICK_SE, 100, 0);
	}

	// volume: 0..100
	public void PlaySE(int index, int volume, int channel)
	{
		AudioSource source = _channels[channel];
		source.clip = seClips[index];
		source.volume = volume / 100f;
		source.Play();
	}
}
