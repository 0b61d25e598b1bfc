/*
 * Holds inspector settings only: song objects for three sets, product IDs, two timing floats and a
 * how-to object.
 */
using UnityEngine;
using System;

[Serializable]
public class SelectionLogic : MonoBehaviour
{
	public GameObject[] set1Songs;
	public GameObject[] set2Songs;
	public GameObject[] set3Songs;
	public string[] productIDs;
	public float moveSpeed = 0.5f;
	public float timeStep = 0.5f;
	public GameObject howToBox;
}
