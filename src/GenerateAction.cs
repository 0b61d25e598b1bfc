/*
 * Shows the dancer which pose comes next and whether it was hit. GenerateActionGuide makes a guide
 * at this object's position, moves it with iTween to the object named Active Area over moveTime
 * seconds, and queues it. DestroyAction removes the oldest guide, so guides leave in the order
 * they were made. OnCorrectPoint and OffCorrectPoint switch this object's own texture to
 * correctTexture or wrongTexture.
 */
using UnityEngine;
using System;

[Serializable]
public class GenerateAction : MonoBehaviour
{
	public float moveTime = 2f;
	public Texture2D[] poseTextures;
	public Texture2D correctTexture;
	public Texture2D wrongTexture;
	private UnityScript.Lang.Array guides = new UnityScript.Lang.Array();
	
	public virtual float GetMoveTime ()
	{
		return moveTime;
	}
	
	// a guide of the pose leaves here and travels to the active area in moveTime
	public virtual void GenerateActionGuide (int poseID)
	{
		GameObject guide = new GameObject("Guide");
		guide.transform.position = transform.position;
		GUITexture guideTexture = (GUITexture)guide.AddComponent(typeof(GUITexture));
		// poseID must index poseTextures; a value outside the array throws before the guide is
		// moved or queued.
		guideTexture.texture = poseTextures[poseID];
		iTween.MoveTo(guide, iTween.Hash("position", GameObject.Find("Active Area").transform.position, "time", moveTime, "easetype", "linear"));
		guides.push(guide);
	}
	
	public virtual void DestroyAction ()
	{
		// With no guides queued, nothing happens.
		if (guides.length > 0)
		{
			Destroy((GameObject)guides[0]);
			guides.RemoveAt(0);
		}
	}
	
	public virtual void OnCorrectPoint ()
	{
		guiTexture.texture = correctTexture;
	}
	
	public virtual void OffCorrectPoint ()
	{
		guiTexture.texture = wrongTexture;
	}
}
