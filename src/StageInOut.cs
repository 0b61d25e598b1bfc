/*
 * Ends a stage. FadeOut starts a coroutine that fades blackscreen to opaque over fadeTime seconds,
 * waits that long, and then loads the result level.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class StageInOut : MonoBehaviour
{
	public GameObject blackscreen;
	public float fadeTime = 1f;
	
	public virtual void FadeOut ()
	{
		StartCoroutine_Auto(LoadResult());
	}
	
	public virtual IEnumerator LoadResult ()
	{
		iTween.FadeTo(blackscreen, iTween.Hash("alpha", 1, "time", fadeTime, "easetype", "linear"));
		yield return new WaitForSeconds(fadeTime);
		Application.LoadLevel("result");
	}
}
