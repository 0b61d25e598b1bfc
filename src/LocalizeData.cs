/*
 * Holds localized text entries and converts them to and from XML. Each entry becomes a Text
 * element with an ID attribute inside a List element. Init(string) deserializes into a temporary
 * instance, then copies its public fields onto this one, so the list reference is replaced, not
 * merged.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

[Serializable]
[XmlRoot("LocalizeData")]
public class LocalizeData
{
	[XmlArray("List")][XmlArrayItem("Text")]
	public List<Text> textList;
	
	public LocalizeData() {
		textList = new List<Text>();
	}
	
	public virtual void Init() {
		// Adds a single sample entry with ID welcome to whatever the list already holds.
		textList.Add( new Text("welcome","English","Thai") );
	}
	
	public virtual void Init(string xml) {
         XmlSerializer s = new XmlSerializer(typeof(LocalizeData));
         TextReader reader = new StringReader(xml);
         LocalizeData data = (LocalizeData)s.Deserialize(reader);
         UpdateForType(typeof(LocalizeData), data, this);
    }
	
	public virtual string GetXML() {
		 XmlSerializer s = new XmlSerializer(typeof(LocalizeData));
		 StringWriter output = new StringWriter();
		 s.Serialize(output, this);
		 string xml = output.ToString ();
		 return xml;
	}
	
	public virtual void UpdateForType(Type type, LocalizeData source, LocalizeData destination) {
			var fields = type.GetFields ();
			
			foreach(var field in fields) {
				
				field.SetValue(destination, field.GetValue(source));
			}

	}
	
	
}

[Serializable]
public class Text
{
	[XmlAttribute("ID")]
	public string ID;
	public string EN;
	public string TH;
	
	public Text() {
	}
	public Text( string _id, string _en, string _th ) {
		ID = _id;
		EN = _en;
		TH = _th;
	}
}
