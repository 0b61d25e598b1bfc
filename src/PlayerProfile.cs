/*
 * Stores the player's saved progress and converts it to and from XML. Purchase, ad, tutorial and
 * login flags are kept as strings. Song results sit under a Data element as Song items with an ID
 * attribute, and unlocked achievements sit under Unlocked. Init(string) parses into a temporary
 * profile and copies every public field onto this one, replacing both lists.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

[Serializable]
[XmlRoot("PlayerProfile")]
public class PlayerProfile
{
	public string HaveBuySet2;
	public string HaveBuySet3;
	
	public int TotalPlay;
	
	public string HaveRemoveAd;
	public string ShowTutorial;
	
	public string HaveLogin;
	
	[XmlArray("Data")][XmlArrayItem("Song")]
	public List<Song> songList;
	
	[XmlArray("Unlocked")][XmlArrayItem("Achievement")]
	public List<string> achieveList;
	
	public PlayerProfile() {
		songList = new List<Song>();
		achieveList = new List<string>();
	}
	
	public virtual void Init() {
		
	}
	
	public virtual void Init(string xml) {
         XmlSerializer s = new XmlSerializer(typeof(PlayerProfile));
         TextReader reader = new StringReader(xml);
         PlayerProfile data = (PlayerProfile)s.Deserialize(reader);
         UpdateForType(typeof(PlayerProfile), data, this);
    }
	
	public virtual string GetXML() {
		 XmlSerializer s = new XmlSerializer(typeof(PlayerProfile));
		 StringWriter output = new StringWriter();
		 s.Serialize(output, this);
		 string xml = output.ToString ();
		 return xml;
	}
	
	public virtual void UpdateForType(Type type, PlayerProfile source, PlayerProfile destination) {
			var fields = type.GetFields ();
			
			foreach(var field in fields) {
				// The copy is shallow, so the destination ends up sharing the source's list
				// objects.
				field.SetValue(destination, field.GetValue(source));
			}

	}
}

[Serializable]
public class Song
{
	[XmlAttribute("ID")]
	public int ID;
	public int Star;
	public int Score;
	
	public Song() {
		
	}
	
	public Song(int id, int star, int score) {
		ID = id;
		Star = star;
		Score = score;
	}
}
