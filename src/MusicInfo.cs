/*
 * Holds a song's name, genre and BPM as inspector fields.
 */
using UnityEngine;
using System;

[Serializable]
public class MusicInfo : MonoBehaviour
{
	public string musicName = "";
	public string genre = "";
	public int bpm = 0;
}
