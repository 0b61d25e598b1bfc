/*
 * Shows one texture from a list on this object's GUITexture: the first at start, and any other by
 * its index.
 */
using UnityEngine;
using System;

[Serializable]
public class ChangeByInput : MonoBehaviour
{
	public Texture2D[] changeTextureList;
	
	public virtual void Start ()
	{
		guiTexture.texture = changeTextureList[0];
	}
	
	public virtual void ChangeTexture (int id)
	{
		guiTexture.texture = changeTextureList[id];
	}
}
