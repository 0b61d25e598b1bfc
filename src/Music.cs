/*
 * Describes the song catalogue and converts it to and from XML. The shape is a MusicConfigs root
 * whose Musics element holds one Music element per song, keyed by an id attribute. Init(string)
 * deserializes into a temporary MusicConfig and copies its public fields onto this instance, so
 * the existing music list is swapped for the parsed one. GetXML writes the same shape back.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

[Serializable]
[XmlRoot("MusicConfigs")]
public class MusicConfig
{
	[XmlArray("Musics")][XmlArrayItem("Music")]
	public List<Music> music;
	
	public MusicConfig() {
		music = new List<Music>();
	}
	
	public virtual void Init() {
		
	}
	
	public virtual void Init(string xml) {
         XmlSerializer s = new XmlSerializer(typeof(MusicConfig));
         TextReader reader = new StringReader(xml);
         MusicConfig data = (MusicConfig)s.Deserialize(reader);
         UpdateForType(typeof(MusicConfig), data, this);
    }
	
	public virtual string GetXML() {
		 XmlSerializer s = new XmlSerializer(typeof(MusicConfig));
		 StringWriter output = new StringWriter();
		 s.Serialize(output, this);
		 string xml = output.ToString ();
		 return xml;
	}
	
	public virtual void UpdateForType(Type type, MusicConfig source, MusicConfig destination) {
			var fields = type.GetFields ();
			
			foreach(var field in fields) {
				
				field.SetValue(destination, field.GetValue(source));
			}

	}
}

[Serializable]
public class Music
{
	[XmlAttribute("id")]
	public string id;
	public string Name;
	public string ShortName;
	public string Genre;
	/// <summary>
	/// BPM is kept as text, like the other fields, so callers must parse it before using it as a
	/// number.
	/// </summary>
	public string BPM;
	
	public Music() {
	}
	
	public Music( string _id, string _Name, string _ShortName, string _Genre, string _BPM ) {
		id = _id;
		Name = _Name;
		ShortName = _ShortName;
		Genre = _Genre;
		BPM = _BPM;
	}
}
