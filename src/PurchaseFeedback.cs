/*
 * Fades this object out over 2 s after a 5 s delay, then destroys it at 10 s.
 */
using UnityEngine;
using System;

[Serializable]
public class PurchaseFeedback : MonoBehaviour
{
	public virtual void Start ()
	{
		iTween.FadeTo(gameObject, iTween.Hash(new object[]{"alpha", 0, "time", 2, "easetype", "linear", "delay", 5}));
		Destroy(gameObject, 10);
	}
}
