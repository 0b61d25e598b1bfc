/*
 * Punches the scale of this GUITexture button when a finger is lifted over it. It listens to
 * FingerGestures' finger-up event only while enabled, adding its handler in OnEnable and removing
 * it in OnDisable.
 */
using UnityEngine;
using System;

[Serializable]
public class ButtonBehavior : MonoBehaviour
{
	public virtual void OnEnable ()
	{
		FingerGestures.OnFingerUp += new FingerGestures.FingerUpEventHandler(this.FingerGestures_OnFingerUp);
	}
	
	public virtual void OnDisable ()
	{
		FingerGestures.OnFingerUp -= new FingerGestures.FingerUpEventHandler(this.FingerGestures_OnFingerUp);
	}
	
	public virtual void FingerGestures_OnFingerUp (int fingerIndex, Vector2 fingerPos, float timeHeldDown)
	{
		if (guiTexture.HitTest(new Vector3(fingerPos.x, fingerPos.y, 0)))
			iTween.PunchScale(gameObject, new Vector3(0.05f, 0.05f, 0), 0.5f);
	}
}
