/*
 * Loads another level when a finger is lifted over this object's GUITexture, and listens only
 * while enabled. A LoadScreen on the same object takes precedence over levelName, which is used
 * only when there is no LoadScreen.
 */
using UnityEngine;
using System;

[Serializable]
public class ChangeToScene : MonoBehaviour
{
	public string levelName;
	
	public virtual void OnEnable ()
	{
		FingerGestures.OnFingerUp += new FingerGestures.FingerUpEventHandler(this.FingerGestures_OnFingerUp);
	}
	
	public virtual void OnDisable ()
	{
		FingerGestures.OnFingerUp -= new FingerGestures.FingerUpEventHandler(this.FingerGestures_OnFingerUp);
	}
	
	// a LoadScreen beside the button says where it goes
	public virtual void FingerGestures_OnFingerUp (int fingerIndex, Vector2 fingerPos, float timeHeldDown)
	{
		if (guiTexture.HitTest(new Vector3(fingerPos.x, fingerPos.y, 0)))
		{
			LoadScreen loadScreen = (LoadScreen)GetComponent(typeof(LoadScreen));
			// A missing or destroyed LoadScreen converts to false here, so levelName is used.
			Application.LoadLevel(loadScreen ? loadScreen.nextScene : levelName);
		}
	}
}
