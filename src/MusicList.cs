/*
 * Plays a clip from musicList by name on the AudioSource of this object. An unknown name plays
 * nothing.
 */
using UnityEngine;
using System;

[Serializable]
public class MusicList : MonoBehaviour
{
	public AudioClip[] musicList;
	
	public virtual void PlaySong (string songName)
	{
		foreach (AudioClip clip in musicList)
		{
			if (clip.name == songName)
			{
				audio.clip = clip;
				audio.Play();
			}
		}
	}
}
