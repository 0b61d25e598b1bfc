using System;
using System.Collections;
using System.Xml;
using UnityScript.Lang;

[System.Serializable]
public class Dance : UnityEngine.MonoBehaviour
{
	private float currentWeight;
	private bool changeWeight;
	private string currentAnim;
	private string previousAnim;
	private int currentAnimIndex;
	private int configCurrentAnimIndex;
	private bool doingCorrect = true;
	private float timer;
	public bool mainCharacter;
	public string[] animationSet;
	public float activeDelay = 0.5f;
	public string configFile;
	private UnityScript.Lang.Array posesArray = new UnityScript.Lang.Array();
	private UnityScript.Lang.Array animationsArray = new UnityScript.Lang.Array();
	private float activeTime;
	private bool isActive;
	private bool endOfMusic;
	private bool startDance;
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
		animation[currentAnim].weight = 1f;
	}

	public virtual void Update()
	{
		if (startDance)
		{
			if (timer < musicLength)
			{
				if (mainCharacter)
				{
					GenerateActionGuide();
					CheckPlayerPose();
					ProcessInput();
				}
				UpdateAnim();
				timer += UnityEngine.Time.deltaTime;
			}
			else
			{
				if (!endOfMusic)
				{
					KeepOnDancing(false);
					endOfMusic = true;
					StageInOut root = (StageInOut)UnityEngine.GameObject.Find("Logic").GetComponent("StageInOut");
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
		float poseID = p.poseID;
		float poseTime = p.timePose;
		GenerateAction m_GenerateAction = (GenerateAction)UnityEngine.GameObject.Find("Action Guide").GetComponent(typeof(GenerateAction));
		float moveTime = m_GenerateAction.GetMoveTime();
		if (timer >= poseTime - moveTime + activeDelay)
		{
			m_GenerateAction.GenerateActionGuide((int)poseID);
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
		float poseID = p.poseID;
		float poseTime = p.timePose;
		GenerateAction m_GenerateAction = (GenerateAction)UnityEngine.GameObject.Find("Action Guide").GetComponent(typeof(GenerateAction));
		if (timer >= poseTime - activeDelay)
		{
			if (activeTime >= timer - activeDelay && activeTime < timer + activeDelay && activeID == poseID)
			{
				doingCorrect = true;
				KeepOnDancing(true);
				ScoreManager.AddScoreByError(UnityEngine.Mathf.Abs(activeTime - timer));
				releasedActionGuides.RemoveAt(0);
				m_GenerateAction.OnCorrectPoint();
				m_GenerateAction.DestroyAction();
			}
			else
			{
				if (timer > poseTime + activeDelay)
				{
					doingCorrect = false;
					KeepOnDancing(false);
					ScoreManager.PlayerMiss();
					releasedActionGuides.RemoveAt(0);
					m_GenerateAction.OffCorrectPoint();
					m_GenerateAction.DestroyAction();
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
				animation.Rewind(animationSet[configCurrentAnimIndex]);
				if (doingCorrect)
				{
					KeepOnDancing(true);
				}
			}
		}
	}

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
		if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Alpha1) && !isActive)
		{
			ActiveInputID(1);
		}
		else
		{
			if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Alpha2) && !isActive)
			{
				ActiveInputID(2);
			}
			else
			{
				if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.UpArrow) && !isActive)
				{
					ActiveInputID(3);
				}
				else
				{
					if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.DownArrow) && !isActive)
					{
						ActiveInputID(4);
					}
					else
					{
						if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.LeftArrow) && !isActive)
						{
							ActiveInputID(5);
						}
						else
						{
							if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.RightArrow) && !isActive)
							{
								ActiveInputID(6);
							}
							else
							{
								if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Alpha7) && !isActive)
								{
									UnityEngine.Time.timeScale = 0f;
									UnityEngine.AudioSource audioPlayer = (UnityEngine.AudioSource)UnityEngine.GameObject.Find("Logic").GetComponent("AudioSource");
									audioPlayer.Pause();
								}
								else
								{
									if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Alpha8) && !isActive)
									{
										UnityEngine.Time.timeScale = 1f;
										UnityEngine.AudioSource audioPlayer = (UnityEngine.AudioSource)UnityEngine.GameObject.Find("Logic").GetComponent("AudioSource");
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
		foreach (UnityEngine.AnimationState state in animation)
		{
			state.wrapMode = UnityEngine.WrapMode.Loop;
			state.enabled = true;
			state.weight = 0;
		}
	}

	public virtual void ActiveInputID(int id)
	{
		ChangeByInput keyButton = (ChangeByInput)UnityEngine.GameObject.Find("Active Area").GetComponent(typeof(ChangeByInput));
		activeTime = timer;
		activeID = id;
		keyButton.ChangeTexture(id);
		isActive = true;
		StartCoroutine(ResetActiveTime());
	}

	public virtual IEnumerator ResetActiveTime()
	{
		yield return new UnityEngine.WaitForSeconds(activeDelay);
		activeID = -1;
		ChangeByInput keyButton = (ChangeByInput)UnityEngine.GameObject.Find("Active Area").GetComponent(typeof(ChangeByInput));
		keyButton.ChangeTexture(0);
		isActive = false;
	}

	public virtual void LoadDataFromXML(string fileName)
	{
		UnityEngine.TextAsset txtasset = (UnityEngine.TextAsset)UnityEngine.Resources.Load(fileName);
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
							animPose.poseID = System.Convert.ToInt32(poseid.InnerText);
						}
						foreach (XmlNode posetime in pose.SelectNodes("TimePose"))
						{
							animPose.timePose = System.Convert.ToSingle(posetime.InnerText);
						}
						posesArray.Add(animPose);
					}
				}
				ScoreManager.playingMusicTotalPose = posesArray.length;
			}
			foreach (XmlNode animationRoot in songRoot.SelectNodes("Animations"))
			{
				foreach (XmlNode animation in animationRoot.SelectNodes("Animation"))
				{
					Animations animAnimation = new Animations();
					foreach (XmlNode id in animation.SelectNodes("AnimationID"))
					{
						animAnimation.animationID = System.Convert.ToInt32(id.InnerText);
					}
					foreach (XmlNode time in animation.SelectNodes("AnimationTime"))
					{
						animAnimation.animationTime = System.Convert.ToSingle(time.InnerText);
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
							MusicList ml = (MusicList)UnityEngine.GameObject.Find("Logic").GetComponent(typeof(MusicList));
							ml.PlaySong(name.InnerText);
						}
					}
					foreach (XmlNode second in time2.SelectNodes("Second"))
					{
						musicLength = System.Convert.ToInt32(second.InnerText);
					}
				}
			}
		}
		startDance = true;
	}
}
