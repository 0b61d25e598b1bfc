/*
 * Starts or stops the default animation of this object's Animation component.
 */
using UnityEngine;
using System;

[Serializable]
public class NavigatorControl : MonoBehaviour
{
	public virtual void Play ()
	{
		animation.Play();
	}
	
	public virtual void Stop ()
	{
		animation.Stop();
	}
}
