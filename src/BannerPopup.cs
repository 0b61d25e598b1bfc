/*
 * Show makes the attached GUITexture fully opaque. Update then adds frame time, and once 2.5
 * seconds pass it starts a half-second iTween fade to transparent and resets the timer for the
 * next Show.
 */
using UnityEngine;

[System.Serializable]
public class BannerPopup : MonoBehaviour {

	private float timer = 0f;
	private bool isShowing = false;

	public virtual void  Show() {
		float newAlpha = 1;
		Color myColor = guiTexture.color;
		myColor.a = newAlpha;
		guiTexture.color = myColor;
		isShowing = true;
	}
	
	public virtual void  Update() {
		if (isShowing)
		{
			timer += Time.deltaTime;
			if ( timer > 2.5f )
			{
				iTween.FadeTo(gameObject, iTween.Hash("alpha", 0, "time", 0.5f, "easetype", "easeOutQuad"));
				isShowing = false;
				timer = 0;
			}
		}
	}

	
	public virtual void  Main() {
	}
}
