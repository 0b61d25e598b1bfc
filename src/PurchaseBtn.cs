/*
 * A purchase button drawn as a GUITexture: while enabled, it listens for finger-up events and,
 * when a finger lifts inside its texture, asks the PurchaseBox object to pay for its product ID.
 * SetInfo stores that ID and fills the title, description and price texts of objects under this
 * object's root.
 */
using UnityEngine;
using System;

[Serializable]
public class PurchaseBtn : MonoBehaviour
{
	private string id = "";
	private string title = "";
	private string desc = "";
	private float price = 0.0f;
	
	public virtual void OnEnable ()
	{
		FingerGestures.OnFingerUp += new FingerGestures.FingerUpEventHandler(this.FingerGestures_OnFingerUp);
	}
	
	public virtual void OnDisable ()
	{
		// Removing the handler here pairs with adding it in OnEnable, so a disabled button gets no
		// taps; a new delegate for the same method and target removes the original.
		FingerGestures.OnFingerUp -= new FingerGestures.FingerUpEventHandler(this.FingerGestures_OnFingerUp);
	}
	
	public virtual void FingerGestures_OnFingerUp (int fingerIndex, Vector2 fingerPos, float timeHeldDown)
	{
		bool hitTest = guiTexture.HitTest(new Vector3(fingerPos.x, fingerPos.y, 0));
		
		if (hitTest)
		{
			PurchaseBox purchaseBox = (PurchaseBox)GameObject.Find("PurchaseBox").GetComponent("PurchaseBox");
			purchaseBox.MakePayment(id);
		}
	}
	
	public virtual void SetInfo (string _id, string _title, string _desc, float _price)
	{
		// The lookups below use the root object's name as a path prefix, such as
		// "Root/ProductTitle".
		GameObject me = transform.root.gameObject;
		
		GUIText mtitle = (GUIText)GameObject.Find(me.name + "/ProductTitle").GetComponent("GUIText");
		GUIText mdesc = (GUIText)GameObject.Find(me.name + "/ProductDesc").GetComponent("GUIText");
		GUIText mprice = (GUIText)GameObject.Find(me.name + "/ProductPrice").GetComponent("GUIText");
		
		char[] delimiters = "|".ToCharArray();
		// Description lines are separated by '|', so "A|B" shows as A, newline, B, newline.
		string[] split = _desc.Split(delimiters);
		mdesc.text = string.Empty;
		int i;
		for (i = 0; i < split.Length; i++)
			mdesc.text = mdesc.text + split[i] + "\n";
		
		id = _id;
		mtitle.text = _title;
		mprice.text = _price.ToString();
		
	}
}
