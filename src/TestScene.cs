/*
 * Empty scene component whose Main method does nothing.
 */
using UnityEngine;

[System.Serializable]
public class TestScene : MonoBehaviour {
	public void Main () {
		
	}
}
