/*
 * Keeps one instance of each component type alive across scene loads, destroying any copy that
 * wakes while another exists.
 */
using UnityEngine;

[System.Serializable]
public class PersistentObject : MonoBehaviour {

	public void Main () {
	
	}
	
	public virtual void Awake () {
	     if (FindObjectsOfType(GetType()).Length > 1){
	           DestroyImmediate(gameObject);
	     } else {
	           DontDestroyOnLoad(gameObject);
	     }
	}
}
