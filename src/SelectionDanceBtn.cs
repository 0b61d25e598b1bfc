/*
 * A serializable MonoBehaviour with no members, adding no behaviour or settings.
 */
using UnityEngine;
using System;

[Serializable]
public class SelectionDanceBtn : MonoBehaviour
{
}
