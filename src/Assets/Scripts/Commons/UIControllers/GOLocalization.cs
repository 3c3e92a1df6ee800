/*
 * Shows or hides this object and turns on only the child object mapped to the current language in
 * the dictionary array.
 */
using UnityEngine;

public class GOLocalization : MonoBehaviour {

	[System.Serializable]
	public class Pair
	{
		public SystemLanguage language;
		public GameObject go;
	}
	[SerializeField]
	public Pair[] dictionary;

	public bool showOnAwake;
	
	public bool show{
		get{
			return gameObject.active;
		}
		set{
			// Everything below is switched off first, so children for other languages stay hidden.
			// The matching child is then activated along with its own children.
			gameObject.SetActiveRecursively(false);
			gameObject.active = value;
			foreach(Pair p in dictionary)
				if(p.language == Localization.current.language)
					p.go.SetActiveRecursively(value);
		}
	}
	
	void Awake(){
		show = showOnAwake;
	}
}
