using UnityEngine;
using System;

[Serializable]
public class PurchaseBox : MonoBehaviour
{
	public virtual void Close ()
	{
	}
	
	public virtual void MakePayment (string id)
	{
	}
}
