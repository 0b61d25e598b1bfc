/*
 * Shows a rank texture on this object's GUITexture, picked by index from rankTextures.
 */
using UnityEngine;
using System;

[Serializable]
public class SelectionRank : MonoBehaviour
{
	public Texture2D[] rankTextures;

	public virtual void SetRank (int rank)
	{
		guiTexture.texture = rankTextures[rank];
	}
	
	public virtual void Update ()
	{
	}
}
