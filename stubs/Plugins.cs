// Small replacements for the Unity plug-ins iTween, NGUI (UISprite, UILabel) and FingerGestures.
using System;
using System.Collections;
using UnityEngine;

// iTween: no motion over time here; each tween applies its end value at once
public class iTween
{
	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) { target.transform.position = (Vector3)args["position"]; }

	public static void FadeTo(GameObject target, Hashtable args)
	{
		GUITexture texture = target.guiTexture;
		if (texture)
			texture.color = new Color(texture.color.r, texture.color.g, texture.color.b, Convert.ToSingle(args["alpha"]));
	}

	public static void PunchScale(GameObject target, Vector3 amount, float time) {}
}

// NGUI: a label holds its text, a sprite its sprite's name
public class UILabel : MonoBehaviour { public string text; }
public class UISprite : MonoBehaviour { public string spriteName; }

// FingerGestures: the host lifts a finger at a point on the screen
public class FingerGestures
{
	public delegate void FingerUpEventHandler(int fingerIndex, Vector2 fingerPos, float timeHeldDown);
	public static event FingerUpEventHandler OnFingerUp;
	public static void FingerUp(Vector2 position) { if (OnFingerUp != null) OnFingerUp(0, position, 0.1f); }
}
