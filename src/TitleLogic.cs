using UnityEngine;

[System.Serializable]
public class TitleLogic : MonoBehaviour {
	
	public GameObject flashObj;
	public GameObject menuObj;
	public GameObject startObj;
	public GameObject marker1;
	public GameObject marker2;
	public GameObject marker3;
	public GameObject marker4;
	public GameObject lookAtTarget;
	private float timer = (float)(0);
	private float startCameraTime;
	private bool haveFlashed = false;
	private bool haveZoomed = false;
	private bool haveDestroyed3D = false;
	private StatManager sm;
	
	public virtual void  OnLevelWasLoaded() {
		startCameraTime = Time.time;
	}
	
	public virtual void  Start() {
		AdManager.Init();
		sm = ((StatManager)(GameObject.Find(((System.String)"AdListener")).GetComponent(typeof(StatManager))) );
		sm.StartSession();
	}
	
	public virtual void  Update() {
		if (Time.time - startCameraTime < 1.5f)
		{
			Camera.mainCamera.transform.position = marker1.transform.position;
		}
		else if (Time.time - startCameraTime < 3)
		{
			Camera.mainCamera.transform.position = marker2.transform.position;
		}
		else if (Time.time - startCameraTime < 5)
		{
			if (!haveZoomed)
			{
				Camera.mainCamera.transform.position = marker3.transform.position;
				iTween.MoveTo(GameObject.Find("Main Camera"), iTween .Hash(new object[]{"position", marker4.transform.position, "time", (int)(2), "easetype", "easeOutQuad"}));
				haveZoomed = true;
			}
		}
		else if (Time.time - startCameraTime < 5.5f)
		{
			ScoreManager.correctCount = (int)(5);
			if (!haveFlashed)
			{
				iTween.FadeTo(flashObj, iTween .Hash(new object[]{"alpha", (int)(1), "time", (float)(0.5), "easetype", "easeOutQuad"}));
				iTween.FadeTo(flashObj, iTween .Hash(new object[]{"alpha", (int)(0), "time", (float)(0.5), "easetype", "easeOutQuad", "delay", (float)(0.5)}));
				iTween.FadeTo(menuObj, iTween .Hash(new object[]{"alpha", (int)(1), "time", (float)(0.5), "easetype", "easeOutQuad", "delay", (float)(0.5)}));
				iTween.FadeTo(startObj, iTween .Hash(new object[]{"alpha", (int)(1), "time", (float)(0.5), "easetype", "easeOutQuad", "delay", (float)(0.5)}));
				ChangeToScene changeTS = ((ChangeToScene)(GameObject.Find("StartBtn").GetComponent("ChangeToScene")) );
				ButtonBehavior btnBehavior = ((ButtonBehavior)(GameObject.Find("StartBtn").GetComponent("ButtonBehavior")) );
				changeTS.enabled = true;
				btnBehavior.enabled = true;
				haveFlashed = true;
			}
		}
		else if (Time.time - startCameraTime < 7)
		{
			if (!haveDestroyed3D)
			{
				Object.Destroy(GameObject.Find("3DObjects"));
				haveDestroyed3D = true;
			}
		}
		if (lookAtTarget)
		{
			Camera.mainCamera.transform.LookAt(lookAtTarget.transform.position);
		}
	}
	
	public virtual void  Main() {
	}
}
