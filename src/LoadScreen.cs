/*
 * Holds the level that a button on the same object loads; ChangeToScene reads it.
 */
using UnityEngine;
using System;

[Serializable]
public class LoadScreen : MonoBehaviour
{
	public string nextScene = "menu";
}
