/*
 * Empty component with a Main method that does nothing.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;

[Serializable]
public class TextManager : MonoBehaviour
{
	public void Main ()
	{
		
	}
}
