/*
 * Saves and restores chosen scene objects. A static reference to the live instance lets the static
 * save and load methods call save or load on every Storage component of each listed GameObject.
 * Saving happens on pause, on loss of focus, on quit and from a timer callback.
 */
using UnityEngine;

public class DataStorage : MonoBehaviour
{
	public GameObject[] elements;
	static DataStorage dataStorage;
	static Level.Type loadedLevel;
	
	/// <summary>
	/// The level type is captured when the scene starts, so each later save records that level as
	/// the one to resume.
	/// </summary>
	void Awake ()
	{
		dataStorage =this;
		loadedLevel = Level.current.type;
	}
	
	public float saveTime = 15.0f;
	
	void OnTimerIsUp (Timer t)
	{
		Debug.Log ("DataStorage::OnTimerIsUP");
		save ();
	}
	
	void OnDisable ()
	{
		Debug.Log ("DataStorage::OnDisable");
	}
	
	void OnApplicationPause (bool paused)
	{
		Debug.Log ("DataStorage::OnApplicationPause");
		if (paused) {
			save ();
		}
	}
	
	void OnApplicationFocus (bool focused)
	{
		Debug.Log ("DataStorage::OnApplicationFocus");
		if (!focused) {		
			save ();
		}
	}
	
	void OnApplicationQuit ()
	{
		Debug.Log ("DataStorage::OnApplicationQuit");
		save ();
	}
	
	/// <summary>
	/// Does nothing until an instance has run Awake.
	/// </summary>
	public static void save ()
	{
		if (dataStorage != null) {
			Level.current.resumeLevel = loadedLevel;
			foreach (var element in dataStorage.elements) {
				var storages = element.GetComponents (typeof(Storage));
				foreach (Storage storage in storages) {
					storage.save ();
				}
			}
		}
	}
	
	public static void load ()
	{
		if (dataStorage != null) {
			foreach (var element in dataStorage.elements) {
				var storages = element.GetComponents (typeof(Storage));
				foreach (Storage storage in storages) {
					storage.load ();
				}
			}
		}
	}
	
	static string separator = "&";
	
	/// <summary>
	/// The string holds seven values: position x, y, z, then rotation x, y, z, w. For example,
	/// position (1, 2, 3) with no rotation gives "1&amp;2&amp;3&amp;0&amp;0&amp;0&amp;1". Numbers
	/// are written and parsed in the current culture.
	/// </summary>
	public static string packingTransform (Transform transform)
	{
		var resultString = string.Empty;
		resultString += transform.position.x + separator;
		resultString += transform.position.y + separator;
		resultString += transform.position.z + separator;
		resultString += transform.rotation.x + separator;
		resultString += transform.rotation.y + separator;
		resultString += transform.rotation.z + separator;
		resultString += transform.rotation.w;
		return resultString;
	}
	
	/// <summary>
	/// Input that does not split into exactly seven parts returns false and leaves the transform
	/// unchanged. A malformed number makes float.Parse throw, and if that happens in the rotation
	/// part, the position has already been set.
	/// </summary>
	public static bool unpackingTransform (Transform transform, string arg)
	{
		var components = arg.Split (separator.ToCharArray () [0]);
		if (components.Length == 7) {
			var i = 0;
			transform.position = new Vector3 (
				float.Parse (components [i++]),
				float.Parse (components [i++]),
				float.Parse (components [i++]));
			transform.rotation = new Quaternion (
				float.Parse (components [i++]),
				float.Parse (components [i++]),
				float.Parse (components [i++]),
				float.Parse (components [i++]));
			return true;
		}
		return false;
	}
}
