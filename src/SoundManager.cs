using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the game's clips; loops get an AudioSource each.
/// </summary>
public class SoundManager : MonoBehaviour
{
	public static SoundManager Instance;
	//one clip per TypeClip, in the enum's order
	public AudioClip[] clips;
	Dictionary<TypeClip, AudioSource> loops = new Dictionary<TypeClip, AudioSource> ();

	void Awake ()
	{
		if (Instance == null) {
			Instance = this;
		}
	}

	public void PlayMusic ()
	{
		PlayClipLoop (TypeClip.musicMenu);
	}

	public void PlayClipLoop (TypeClip type)
	{
		if (!loops.ContainsKey (type)) {
			AudioSource source = gameObject.AddComponent<AudioSource> ();
			source.clip = clips [(int)type];
			source.loop = true;
			loops [type] = source;
		}
		//callers ask every frame; a loop already playing goes on
		if (!loops [type].isPlaying) {
			loops [type].Play ();
		}
	}

	public void PauseClipLoop (TypeClip type)
	{
		if (loops.ContainsKey (type)) {
			loops [type].Pause ();
		}
	}
}
