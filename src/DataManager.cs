/*
 * Keeps one DataManager alive across scene loads, owning the player profile and the music
 * configuration, both built from XML text. Profiles are read from a Data folder under the
 * persistent data path, falling back to a bundled Resources template when no saved file exists,
 * and SaveProfile writes them back there. Configuration is read only from Resources.
 * LoadProfileHandler either loads profile XML from a JSON reply or requests a new remote row via
 * Application.ExternalCall, naming AddPlayerHandler as its callback.
 */
using UnityEngine;
using System.Collections;
using System.IO;

[System.Serializable]
public class DataManager : MonoBehaviour {
	
	public PlayerProfile player;
	[HideInInspector] public MusicConfig musicConfig;
	[HideInInspector] public string fbId;
	private string dataPath;
	private string debugMsg;
	
	public virtual void  Awake() {
		// A second instance arriving with a reloaded scene destroys its own GameObject, so the
		// first instance's state survives.
		if (FindObjectsOfType(typeof(DataManager)).Length > 1)
		{
			DestroyImmediate(gameObject);
		}
		else
		{
			player = new PlayerProfile();
			musicConfig = new MusicConfig();
			dataPath = Path.Combine(Application.persistentDataPath, "Data");
			DontDestroyOnLoad(transform.gameObject);
		}
	}
	
	public virtual void  LoadConfig() {
		string xmlPath = ReadConfig("MusicConfig.xml");
		musicConfig.Init(xmlPath);
	}
	
	public virtual  void  LoadProfile() {
		string xmlPath = ReadProfile("PlayerProfile.xml");
		player.Init(xmlPath);
	}
	
	public virtual void  SaveProfile() {
		if (!Directory.Exists(dataPath))
		{
			Directory.CreateDirectory(dataPath);
		}
		StreamWriter sr = new StreamWriter(Path.Combine(dataPath, "PlayerProfile.xml"));
		sr.Write(player.GetXML());
		sr.Close();
	}
	
	public virtual void  ResetProfile() {
		if (!Directory.Exists(dataPath))
		{
			return;
		}
		DirectoryInfo info = new DirectoryInfo(dataPath);
		foreach (FileInfo fi in info.GetFiles())
		{
			fi.Delete();
		}
	}
	
	public virtual void  SaveProfileHandler(string data) {
		debugMsg = data;
	}
	
	public virtual void  AddPlayerHandler(string data) {
		debugMsg = data;
		SaveProfile();
	}
	
	public virtual void  DeletePlayerHandler(string data) {
		debugMsg = data;
		LoadProfile();
	}
	
	public virtual void  LoadProfileHandler(string data) {
		string xmlPath;
		// The literal text "null" means no remote profile was returned: the local or template
		// profile is loaded and an insert for fbId is requested.
		if (data == "null")
		{
			xmlPath = ReadProfile("PlayerProfile.xml");
			player.Init(xmlPath);
			// Single quotes are doubled so the id can sit inside the quoted SQL literal.
			string escapedFbId = (fbId == null) ? null : fbId.Replace("'", "''");
			Application.ExternalCall("executeSQL", "INSERT INTO xml (fbid) VALUES('" + escapedFbId + "')", "false", "AddPlayerHandler");
		}
		else
		{
			IDictionary serializedPlayer = MiniJSON.Json.Deserialize(data) as IDictionary; 
			IList playerDatas = serializedPlayer["DataReturn"] as IList;
			IDictionary playerData;
			// Each row's "0" field holds profile XML, and every row is passed to Init in order.
			foreach (object playerDataObj in playerDatas)
			{
				playerData = playerDataObj as IDictionary;
				xmlPath = playerData["0"] as string;
				player.Init(xmlPath);
			}
		}
	}
	
	// 3 DataAccess Methods
	public virtual string ReadProfile(string fileName) {
		string result;
		if (File.Exists(Path.Combine(dataPath, fileName)))
		{
			StreamReader sr = new StreamReader(Path.Combine(dataPath, fileName));
			string fileData = sr.ReadToEnd();
			sr.Close();
			result = fileData;
		}
		else
		{
			// The extension is stripped because Resources.Load takes a path without one, so
			// PlayerProfile.xml becomes Template/PlayerProfile.
			string orgFileName = fileName.Substring(0, fileName.LastIndexOf("."));
			TextAsset textAsset = Resources.Load("Template/" + orgFileName) as TextAsset;
			result = textAsset.text;
		}
		return result;
	}
	
	public virtual string ReadConfig(string fileName) {
		string orgFileName = fileName.Substring(0, fileName.LastIndexOf("."));
		TextAsset textAsset = Resources.Load("Config/" + orgFileName) as TextAsset;
		return textAsset.text;
	}
	
	public virtual void  Main() {
	}
}
