/*
 * Runs the title intro as a timeline measured from startCameraTime. The camera jumps between two
 * markers and then glides from a third to a fourth. A flash fades in the menu and start button and
 * enables the button, and then the 3D intro objects are destroyed. Start initialises the ads and
 * opens a stats session. One-shot flags stop each timed action from repeating every frame, and the
 * camera faces lookAtTarget whenever one is set.
 */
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
	private float timer = 0f;
	private float startCameraTime;
	private bool haveFlashed = false;
	private bool haveZoomed = false;
	private bool haveDestroyed3D = false;
	private StatManager sm;
	
	public virtual void  OnLevelWasLoaded() {
		// If this never runs, startCameraTime stays 0 and the timeline counts from Time.time zero.
		startCameraTime = Time.time;
	}
	
	public virtual void  Start() {
		AdManager.Init();
		sm = (StatManager)GameObject.Find("AdListener").GetComponent(typeof(StatManager));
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
				iTween.MoveTo(GameObject.Find("Main Camera"), iTween.Hash("position", marker4.transform.position, "time", 2, "easetype", "easeOutQuad"));
				haveZoomed = true;
			}
		}
		else if (Time.time - startCameraTime < 5.5f)
		{
			// This is set on every frame of the half-second window, not just once.
			ScoreManager.correctCount = 5;
			if (!haveFlashed)
			{
				iTween.FadeTo(flashObj, iTween.Hash("alpha", 1, "time", 0.5f, "easetype", "easeOutQuad"));
				iTween.FadeTo(flashObj, iTween.Hash("alpha", 0, "time", 0.5f, "easetype", "easeOutQuad", "delay", 0.5f));
				iTween.FadeTo(menuObj, iTween.Hash("alpha", 1, "time", 0.5f, "easetype", "easeOutQuad", "delay", 0.5f));
				iTween.FadeTo(startObj, iTween.Hash("alpha", 1, "time", 0.5f, "easetype", "easeOutQuad", "delay", 0.5f));
				ChangeToScene changeTS = (ChangeToScene)GameObject.Find("StartBtn").GetComponent("ChangeToScene");
				ButtonBehavior btnBehavior = (ButtonBehavior)GameObject.Find("StartBtn").GetComponent("ButtonBehavior");
				changeTS.enabled = true;
				btnBehavior.enabled = true;
				haveFlashed = true;
			}
		}
		else if (Time.time - startCameraTime < 7)
		{
			// After 7 seconds no branch matches, and only the look-at below runs.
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
