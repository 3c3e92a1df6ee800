/*
 * Loads a language-specific table of translated strings and looks up text by id. The selected
 * language is kept in PlayerPrefs under "Language"; the constructor reads it to pick a resource
 * path from the Constants pair table and parses that TextAsset into a SerializableDictionary. The
 * first access to current builds the shared instance, and Create replaces it, so Create must run
 * after the language changes for lookups to use the new table.
 */
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;

public class Localization
{
	private const string endlOld = "\\n";
	private const string endlNew = "\n";

	private Dictionary<string, string> dictionary;

	private static Localization localisation;

	private Localization()
	{
		// Assigning the static here is what makes both current and Create install this object as
		// the shared instance.
		localisation = this;
		string path = 
			Constants.GetDataFromPairArray<UnityEngine.SystemLanguage, string>(Constants.current.languageResurceFiles, language);
		
		UnityEngine.TextAsset ta = UnityEngine.Resources.Load(path) as UnityEngine.TextAsset;
		
		dictionary = new SerializableDictionary<string, string>( new StringReader(ta.text) );
	}

	public static Localization current{
		get{
			return localisation == null ? new Localization() : localisation;
		}
	}
	
	public UnityEngine.SystemLanguage language{
		get{
			 return UnityEngine.PlayerPrefs.HasKey("Language")
				? (UnityEngine.SystemLanguage) UnityEngine.PlayerPrefs.GetInt("Language")
				: Constants.current.defaultLanguage;
		}
		set{
			UnityEngine.PlayerPrefs.SetInt("Language", ((int)value));
		}
	}

	/// <summary>
	/// Setting true writes the current language, possibly the Constants default, so the key exists;
	/// false deletes it so the default applies again.
	/// </summary>
	public bool useLanguage{
		get{
			return UnityEngine.PlayerPrefs.HasKey("Language");
		}
		set{
			if(value) language = language;
			else UnityEngine.PlayerPrefs.DeleteKey("Language");
		}
	}

	/// <summary>
	/// Turns literal backslash-n pairs from the resource into real newlines. A missing id throws
	/// from the Dictionary indexer.
	/// </summary>
	public string Translate(string id){
		return dictionary[id].Replace(endlOld, endlNew).Normalize();
	}

	public static Localization Create(){
		return new Localization();
	}
}
