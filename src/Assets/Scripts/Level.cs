using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Синглтон для удобной работы с параметрами уровня.
/// </summary>
public class Level : MonoBehaviour {

    /// <summary>
    /// Тип запуска приложения. В зависимости от этого параметра мы загружаем главное меню, резюме или туториал.
    /// </summary>
    public enum Param {
        Level,
        Resume,
        Tutorial,
        Localization,
        Recomendation,
    }

    /// <summary>
    /// Тип загружаемого уровня.
    /// </summary>
    public enum Type {
        MainMenu = 1,
        Lagoon,
        ShallowWater,
        DeepWater,
        IceWater,
        Dino,
    }

    public event System.Action<Level, Type> Unlock;

    private static Level level;

    public Type nextLevel;

    /// <summary>
    /// Синглтон класса. Если его нету в текущей сцене, то будет создан.
    /// </summary>
    /// <value>
    /// The current.
    /// </value>
    public static Level current {
        get {
            if(level == null) {
                level		=	FindObjectOfType(typeof(Level)) as Level;
            }

            if(level == null) {
                level	=	new GameObject("Level").AddComponent<Level>();
            }

            return level;
        }
    }

    /// <summary>
    /// Тип запуска, который мы загружаем. Если параметр не был задан принимается значение Level.Param.Level. 
    /// При установке значения синхронизируется с памятью приложения.
    /// </summary>
    /// <value>
    /// The param.
    /// </value>
    public Param	param {
        get {
            return (Param)(PlayerPrefs.HasKey(Constants.PARAM) ? PlayerPrefs.GetInt(Constants.PARAM) : (int)Param.Level);
        }
        set {
            PlayerPrefs.SetInt(Constants.PARAM, (int)value);
        }
    }
    
    /// <summary>
    /// Возвращает текущий type уровня на основании LoadedLevel.
    /// </summary>
    /// <value>
    /// The type.
    /// </value>
    public Type	type {
        get {
            return (Type)(Application.loadedLevel - sceneOffset);
        }
    }

    /// <summary>
    /// Асинхронная загрузка уровня с учётом его положения в билд сеттингсе.
    /// </summary>
    /// <param name='type'>
    /// Type.
    /// </param>
    public void Load(Type type) {
        Application.LoadLevelAsync(sceneOffset + (int)type);
    }

    private int sceneOffset {
        get {
            return Constants.GetDataFromPairArray<ScreenInfo.Proportion, int>(Constants.current.sceneOffsets, ScreenInfo.current.proportion);
        }
    }

    /// <summary>
    /// Устанавливает уровень, с которого начнётся резюме при запуске игры. Если параметр не был задан принимается
    /// значение Level.Type.MainMenu. При установке значения синхронизируется с памятью приложения.
    /// </summary>
    /// <value>
    /// The resume level.
    /// </value>
    public Type	resumeLevel {
        get {
            return (Type)(PlayerPrefs.HasKey(Constants.RESUME) ? PlayerPrefs.GetInt(Constants.RESUME) : (int)Type.MainMenu);
        }
        set {
            param	=	Param.Resume;
            PlayerPrefs.SetInt(Constants.RESUME, (int)value);
        }
    }

    private void Awake(){
        DontDestroyOnLoad(this);
    }

    private void OnDestroy() {
        level	=	null;
    }

    public IDictionary<Type, bool> GetBoughtLocations() {
        Dictionary<Type, bool>  result = Constants.GetDictionaryFromPairArray(Constants.current.defaultLevelUnlockState);
        if (PlayerPrefs.HasKey(Constants.LOCATION_CHOOSE)) {
            string[] item	=	PlayerPrefs.GetString(Constants.LOCATION_CHOOSE).Split(Constants.seporator[0]);
            for(int i = 0; i < item.Length; i += 2) {
                if(item[i] != string.Empty) {
                    result[(Type)int.Parse(item[i])] = item[i + 1] == "1";
                }
            }
        }

        return result;
    }

    public void AddBoughtLocation(Type s) {
        IDictionary<Type, bool> sa = GetBoughtLocations();
        if (sa.ContainsKey(s) && sa[s])
            return;

        sa[s] = true;
        if(Unlock != null) {
            Unlock(this, s);
        }

        string result =	string.Empty;
        foreach(Type key in sa.Keys) {
            result += (int)key + Constants.seporator + (sa[key] ? "1" : "0") + Constants.seporator;
        }

        PlayerPrefs.SetString(Constants.LOCATION_CHOOSE, result);
    }
}
