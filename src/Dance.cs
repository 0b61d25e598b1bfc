/*
 * Drives a dancing character from an XML chart. Start loads pose cues, animation cues and the
 * music length; Update then advances a song timer each frame. For the main character, pose cues
 * are released as action guides ahead of their time. A key press records an input ID and time that
 * stay valid for activeDelay seconds, and each released cue is judged as a hit or a miss.
 * Animation cues pick which clip FixedUpdate blends in. When the timer passes the music length,
 * the dancer falls back to clip 0 and the stage fades out.
 */
using System;
using System.Collections;
using System.Xml;
using UnityScript.Lang;
using UnityEngine;

[System.Serializable]
public class Dance : MonoBehaviour
{
	private float currentWeight;
	private bool changeWeight;
	private string currentAnim;
	private string previousAnim;
	private int currentAnimIndex;
	private int configCurrentAnimIndex;
	/// <summary>
	/// Starts true so animation cues switch clips before any pose is judged. After a miss,
	/// UpdateAnim only rewinds cued clips until the next hit.
	/// </summary>
	private bool doingCorrect = true;
	private float timer;
	public bool mainCharacter;
	public string[] animationSet;
	public float activeDelay = 0.5f;
	public string configFile;
	/// <summary>
	/// Poses wait here until released, then move to releasedActionGuides for judging. Only the
	/// front of each list is ever checked, so the XML entries must be in ascending time order.
	/// </summary>
	private UnityScript.Lang.Array posesArray = new UnityScript.Lang.Array();
	private UnityScript.Lang.Array animationsArray = new UnityScript.Lang.Array();
	private float activeTime;
	private bool isActive;
	private bool endOfMusic;
	private bool startDance;
	/// <summary>
	/// -1 marks no active input; ResetActiveTime restores it.
	/// </summary>
	private int activeID = -1;
	private float musicLength;
	private bool onActionGuide;
	private UnityScript.Lang.Array releasedActionGuides = new UnityScript.Lang.Array();
	private int correctInARow;

	public virtual void Start()
	{
		LoadDataFromXML(configFile);
		if (mainCharacter)
		{
			ScoreManager.InitGamePlay();
		}
		SetupAnims();
		currentAnim = animationSet[0];
		// SetupAnims zeroed every weight, so this makes clip 0 the only visible clip until the
		// first cue.
		animation[currentAnim].weight = 1f;
	}

	public virtual void Update()
	{
		if (startDance)
		{
			// timer grows only after the checks, so a cue fires on the first frame whose timer has
			// reached it.
			if (timer < musicLength)
			{
				if (mainCharacter)
				{
					GenerateActionGuide();
					CheckPlayerPose();
					ProcessInput();
				}
				UpdateAnim();
				timer += Time.deltaTime;
			}
			else
			{
				// endOfMusic makes the fallback and fade-out run once.
				if (!endOfMusic)
				{
					KeepOnDancing(false);
					endOfMusic = true;
					StageInOut root = (StageInOut)GameObject.Find("Logic").GetComponent("StageInOut");
					root.FadeOut();
				}
			}
		}
	}

	public virtual void GenerateActionGuide()
	{
		if (posesArray.length == 0)
		{
			return;
		}
		Poses p = (Poses)posesArray[0];
		float poseTime = p.timePose;
		GenerateAction generateAction = (GenerateAction)GameObject.Find("Action Guide").GetComponent(typeof(GenerateAction));
		float moveTime = generateAction.GetMoveTime();
		// Example: poseTime 10, moveTime 2 and activeDelay 0.5 release the guide at timer 8.5.
		if (timer >= poseTime - moveTime + activeDelay)
		{
			generateAction.GenerateActionGuide(p.poseID);
			releasedActionGuides.push(posesArray[0]);
			posesArray.RemoveAt(0);
		}
	}

	public virtual void CheckPlayerPose()
	{
		if (releasedActionGuides.length == 0)
		{
			return;
		}
		Poses p = (Poses)releasedActionGuides[0];
		float poseTime = p.timePose;
		GenerateAction generateAction = (GenerateAction)GameObject.Find("Action Guide").GetComponent(typeof(GenerateAction));
		if (timer >= poseTime - activeDelay)
		{
			// With poseTime 10 and activeDelay 0.5, judging starts at 9.5. A matching press at 9.3
			// still counts, since 9.3 ≥ 9.0, and its 0.2 gap goes to the score. With no matching
			// press, the guide is removed as a miss once timer passes 10.5.
			if (activeTime >= timer - activeDelay && activeTime < timer + activeDelay && activeID == p.poseID)
			{
				doingCorrect = true;
				KeepOnDancing(true);
				ScoreManager.AddScoreByError(Mathf.Abs(activeTime - timer));
				releasedActionGuides.RemoveAt(0);
				generateAction.OnCorrectPoint();
				generateAction.DestroyAction();
			}
			else
			{
				if (timer > poseTime + activeDelay)
				{
					doingCorrect = false;
					KeepOnDancing(false);
					ScoreManager.PlayerMiss();
					releasedActionGuides.RemoveAt(0);
					generateAction.OffCorrectPoint();
					generateAction.DestroyAction();
				}
			}
		}
	}

	public virtual void UpdateAnim()
	{
		if (animationsArray.length > 0)
		{
			Animations a = (Animations)animationsArray[0];
			float animationTime = a.animationTime;
			if (timer >= animationTime)
			{
				animationsArray.RemoveAt(0);
				configCurrentAnimIndex = a.animationID;
				// The cued clip is rewound even when a miss keeps the dancer on clip 0, so a later
				// switch starts it from the beginning.
				animation.Rewind(animationSet[configCurrentAnimIndex]);
				if (doingCorrect)
				{
					KeepOnDancing(true);
				}
			}
		}
	}

	/// <summary>
	/// true moves to the last cued clip; false returns to clip 0 and rewinds it. A fade from weight
	/// 0 starts only when the index actually changes, so repeated calls don't restart it.
	/// </summary>
	public virtual void KeepOnDancing(bool keepOn)
	{
		if (keepOn)
		{
			if (currentAnimIndex != configCurrentAnimIndex)
			{
				previousAnim = currentAnim;
				currentAnimIndex = configCurrentAnimIndex;
				currentAnim = animationSet[currentAnimIndex];
				changeWeight = true;
				currentWeight = 0;
			}
		}
		else
		{
			if (currentAnimIndex != 0)
			{
				previousAnim = currentAnim;
				currentAnimIndex = 0;
				currentAnim = animationSet[currentAnimIndex];
				animation.Rewind(currentAnim);
				changeWeight = true;
				currentWeight = 0;
			}
		}
	}

	/// <summary>
	/// Each fixed step raises the current clip's weight by 0.01 and lowers every other positive
	/// weight by 0.01, so a full crossfade takes about 100 fixed steps.
	/// </summary>
	public virtual void FixedUpdate()
	{
		if (changeWeight)
		{
			if (currentWeight < 1f)
			{
				for (int i = 0; i < animationSet.Length; i++)
				{
					if (animationSet[i] != currentAnim)
					{
						if (animation[animationSet[i]].weight > 0)
						{
							animation[animationSet[i]].weight = animation[animationSet[i]].weight - 0.01f;
						}
					}
				}
				animation[currentAnim].weight = currentWeight;
				currentWeight += 0.01f;
			}
			else
			{
				changeWeight = false;
			}
		}
	}

	public virtual void ProcessInput()
	{
		// Only the first pressed key in this chain is handled per frame, and while isActive every
		// key is ignored, the pause keys included. IDs 1–6 are compared with PoseID values from
		// the XML.
		if (Input.GetKeyDown(KeyCode.Alpha1) && !isActive)
		{
			ActiveInputID(1);
		}
		else
		{
			if (Input.GetKeyDown(KeyCode.Alpha2) && !isActive)
			{
				ActiveInputID(2);
			}
			else
			{
				if (Input.GetKeyDown(KeyCode.UpArrow) && !isActive)
				{
					ActiveInputID(3);
				}
				else
				{
					if (Input.GetKeyDown(KeyCode.DownArrow) && !isActive)
					{
						ActiveInputID(4);
					}
					else
					{
						if (Input.GetKeyDown(KeyCode.LeftArrow) && !isActive)
						{
							ActiveInputID(5);
						}
						else
						{
							if (Input.GetKeyDown(KeyCode.RightArrow) && !isActive)
							{
								ActiveInputID(6);
							}
							else
							{
								if (Input.GetKeyDown(KeyCode.Alpha7) && !isActive)
								{
									// A timeScale of 0 makes Time.deltaTime 0, so the song timer
									// stops along with the audio.
									Time.timeScale = 0f;
									AudioSource audioPlayer = (AudioSource)GameObject.Find("Logic").GetComponent("AudioSource");
									audioPlayer.Pause();
								}
								else
								{
									if (Input.GetKeyDown(KeyCode.Alpha8) && !isActive)
									{
										Time.timeScale = 1f;
										AudioSource audioPlayer = (AudioSource)GameObject.Find("Logic").GetComponent("AudioSource");
										audioPlayer.Play();
									}
								}
							}
						}
					}
				}
			}
		}
	}

	public virtual void SetupAnims()
	{
		// Clips loop and stay enabled, so which one shows depends on weights alone.
		foreach (AnimationState state in animation)
		{
			state.wrapMode = WrapMode.Loop;
			state.enabled = true;
			state.weight = 0;
		}
	}

	/// <summary>
	/// Sets the time and ID that CheckPlayerPose compares. isActive blocks further input until
	/// ResetActiveTime clears it activeDelay seconds later.
	/// </summary>
	public virtual void ActiveInputID(int id)
	{
		ChangeByInput keyButton = (ChangeByInput)GameObject.Find("Active Area").GetComponent(typeof(ChangeByInput));
		activeTime = timer;
		activeID = id;
		keyButton.ChangeTexture(id);
		isActive = true;
		StartCoroutine(ResetActiveTime());
	}

	public virtual IEnumerator ResetActiveTime()
	{
		yield return new WaitForSeconds(activeDelay);
		activeID = -1;
		ChangeByInput keyButton = (ChangeByInput)GameObject.Find("Active Area").GetComponent(typeof(ChangeByInput));
		keyButton.ChangeTexture(0);
		isActive = false;
	}

	/// <summary>
	/// Expects Music elements holding Poses/Pose (PoseID, TimePose), Animations/Animation
	/// (AnimationID, AnimationTime) and MusicLength/Length (MusicName, Second). A missing child
	/// leaves that field at 0, and a repeated child keeps the last value.
	/// </summary>
	public virtual void LoadDataFromXML(string fileName)
	{
		TextAsset txtasset = (TextAsset)Resources.Load(fileName);
		XmlDocument xmldoc = new XmlDocument();
		xmldoc.LoadXml(txtasset.text);
		XmlNodeList xmlnode = xmldoc.SelectNodes("Music");
		foreach (XmlNode songRoot in xmlnode)
		{
			if (mainCharacter)
			{
				foreach (XmlNode posesRoot in songRoot.SelectNodes("Poses"))
				{
					foreach (XmlNode pose in posesRoot.SelectNodes("Pose"))
					{
						Poses animPose = new Poses();
						foreach (XmlNode poseid in pose.SelectNodes("PoseID"))
						{
							animPose.poseID = Convert.ToInt32(poseid.InnerText);
						}
						foreach (XmlNode posetime in pose.SelectNodes("TimePose"))
						{
							animPose.timePose = Convert.ToSingle(posetime.InnerText);
						}
						posesArray.Add(animPose);
					}
				}
				// Only the main character reads poses, so only it sets the total pose count.
				ScoreManager.playingMusicTotalPose = posesArray.length;
			}
			foreach (XmlNode animationRoot in songRoot.SelectNodes("Animations"))
			{
				foreach (XmlNode animation in animationRoot.SelectNodes("Animation"))
				{
					Animations animAnimation = new Animations();
					foreach (XmlNode id in animation.SelectNodes("AnimationID"))
					{
						animAnimation.animationID = Convert.ToInt32(id.InnerText);
					}
					foreach (XmlNode time in animation.SelectNodes("AnimationTime"))
					{
						animAnimation.animationTime = Convert.ToSingle(time.InnerText);
					}
					animationsArray.Add(animAnimation);
				}
			}
			foreach (XmlNode time in songRoot.SelectNodes("MusicLength"))
			{
				foreach (XmlNode time2 in time.SelectNodes("Length"))
				{
					if (mainCharacter)
					{
						foreach (XmlNode name in time2.SelectNodes("MusicName"))
						{
							MusicList ml = (MusicList)GameObject.Find("Logic").GetComponent(typeof(MusicList));
							// The main character starts the song while loading, during Start.
							ml.PlaySong(name.InnerText);
						}
					}
					foreach (XmlNode second in time2.SelectNodes("Second"))
					{
						// Second is read with Convert.ToInt32, so it must be whole-number text.
						musicLength = Convert.ToInt32(second.InnerText);
					}
				}
			}
		}
		// Update does nothing until this flag is set.
		startDance = true;
	}
}
