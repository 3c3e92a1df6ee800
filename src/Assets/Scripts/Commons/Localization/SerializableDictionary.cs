/*
 * Reads and writes a flat XML list of key/value pairs as a Dictionary. Each element is stored as
 * attributes on a "pair" element under a "dictionary" root. The constructors wrap a file name,
 * text reader or stream in an XmlTextReader with no resolver and fill the dictionary at once.
 * WriteXml produces the same attribute form that ReadXml parses.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Globalization;
using System.Collections.Generic;

[XmlRoot("dictionary")]
public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IXmlSerializable
{
	private const string root = "dictionary";
	private const string itemName = "pair";
	private const string keyName = "key";
	private const string valueName = "value";

	public SerializableDictionary(){
	}

	public SerializableDictionary(string fileName){
		using(XmlTextReader reader = CreateReader(new XmlTextReader(fileName)))
			ReadXml(reader);
	}

	public SerializableDictionary(TextReader textReader){
		ReadXml(CreateReader(new XmlTextReader(textReader)));
	}

	public SerializableDictionary(Stream stream){
		ReadXml(CreateReader(new XmlTextReader(stream)));
	}

	private static XmlTextReader CreateReader(XmlTextReader reader){
		// A null resolver means external entities or DTD references in the input are not fetched.
		reader.XmlResolver = null;
		return reader;
	}

	/// <summary>
	/// Every element that has attributes becomes one entry, whatever its name. For example,
	/// &lt;pair key="a" value="b"/&gt; adds "a" -&gt; "b".
	/// </summary>
	public void ReadXml(XmlReader reader){
		while(reader.Read()){
			TKey key = default(TKey);
			TValue value = default(TValue);
			reader.MoveToContent();
			if(reader.HasAttributes){
				while(reader.MoveToNextAttribute()){
					if(reader.Name == keyName)
						key = (TKey) Convert.ChangeType(reader.Value, typeof(TKey), CultureInfo.InvariantCulture);
					else if(reader.Name == valueName)
						value = (TValue) Convert.ChangeType(reader.Value, typeof(TValue), CultureInfo.InvariantCulture);
				}
				// A missing attribute leaves the type's default. A repeated key makes Add throw.
				Add(key, value);
			}
		}
	}

	public void WriteXml(XmlWriter writer){
		writer.WriteStartDocument();
		writer.WriteStartElement(root);
		foreach(TKey key in Keys){
			writer.WriteStartElement(itemName);
			// Values are written with ToString, so reading them back works only where
			// Convert.ChangeType can parse that text.
			writer.WriteAttributeString(keyName, key.ToString());
			writer.WriteAttributeString(valueName, this[key].ToString());
			writer.WriteEndElement();
		}
		writer.WriteEndElement();
		writer.WriteEndDocument();
	}

	public XmlSchema GetSchema(){
		return null;
	}
}
