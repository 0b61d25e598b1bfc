/*
 * Makes a purchase through the FacebookUtil on the FacebookListener object and, on success,
 * records the matching unlock in the player profile and saves it. MakePayment stores the ID so the
 * callbacks know which product was paid for; a payment started before an earlier one returns
 * overwrites it.
 */
using UnityEngine;
using System;

[Serializable]
public class PurchaseBox : MonoBehaviour
{
	private string productId;
	
	public virtual void Close ()
	{
	}
	
	public virtual void MakePayment (string id)
	{
		productId = id;
		FacebookUtil fu = (FacebookUtil)GameObject.Find("FacebookListener").GetComponent(typeof(FacebookUtil));
		fu.PurchaseItem(id, new CallableMethod(new Action(PaymentSucceeded)), new CallableMethod(new Action<string>(PaymentFailed)));
	}
	
	// MenuManager.productID lists set 2, set 3 and the ad removal
	public virtual void PaymentSucceeded ()
	{
		MenuManager menu = (MenuManager)GameObject.Find("MenuManager").GetComponent(typeof(MenuManager));
		DataManager dm = (DataManager)GameObject.Find("DatabaseListener").GetComponent(typeof(DataManager));
		// IndexOf returns -1 for an ID not in the list, so no flag is set, but the profile is
		// still saved.
		int product = Array.IndexOf(menu.productID, productId);
		if (product == 0)
			dm.player.HaveBuySet2 = "true";
		else if (product == 1)
			dm.player.HaveBuySet3 = "true";
		else if (product == 2)
			dm.player.HaveRemoveAd = "true";
		dm.SaveProfile();
	}
	
	public virtual void PaymentFailed (string error)
	{
		Debug.Log("Payment of " + productId + " failed: " + error);
	}
}
