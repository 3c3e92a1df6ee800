using UnityEngine;

/// <summary>
/// Синглтон класса, используемый для определения версии приложения.
/// </summary>
public class RuntimeAppInfo : MonoBehaviour {
    public enum Type {
        IPhone_Lite,
        IPhone_Pro,
        IPhone_HD,
        IPhone_HD_Pro,
        Android,
        Android_Pro,
        Developer_iPhone,
        Developer_iPad,
        Developer_Android,
        Developer_iPhonePro,
        Developer_iPadPro,
        Developer_AndroidPro
    }

    private static RuntimeAppInfo	runtimeAppInfo;

    /// <summary>
    /// Тип приложения. Синглтон класса. Если его нету в текущей сцене, то будет создан.
    /// </summary>
    /// <value>
    /// The current.
    /// </value>
    public static RuntimeAppInfo current {
        get	{
            if(runtimeAppInfo == null)	{
                runtimeAppInfo	=	FindObjectOfType(typeof(RuntimeAppInfo)) as RuntimeAppInfo;
                if(runtimeAppInfo != null && !isInit) {
                    runtimeAppInfo.Init();
                }
            }
            
            if(runtimeAppInfo == null)	{
                runtimeAppInfo	=	new GameObject("RuntimeAppInfo").AddComponent<RuntimeAppInfo>();
                if(runtimeAppInfo != null && !isInit) {
                    runtimeAppInfo.Init();
                }
            }
            
            return	runtimeAppInfo;
        }
    }

    [SerializeField]
    private Type typeCache;
    /// <summary>
    /// Возвращает фактический тип приложения.
    /// </summary>
    /// <value>
    /// Фактический тип приложения.
    /// </value>
    public Type type {
        get { return typeCache; }
    }

    [SerializeField]
    private RuntimePlatform platformCache;
    /// <summary>
    /// Возвращает фактическую платформу, на котрой запущено приложение.
    /// </summary>
    /// <value>
    /// Фактическая платформа.
    /// </value>
    public RuntimePlatform platform {
        get { return platformCache; }
    }

    /// <summary>
    /// Возвращает бесплатным ли является приложение.
    /// </summary>
    /// <value>
    ///   <c>true</c> если оно бесплатное; иначе, <c>false</c>.
    /// </value>
    public bool isFree {
        get {
            return  type == Type.Developer_Android ||
                    type == Type.Android ||
                    type == Type.Developer_iPad ||
                    type == Type.Developer_iPhone ||
                    type == Type.IPhone_HD ||
                    type == Type.IPhone_Lite;
        }
    }

    /// <summary>
    /// Показывает является ли текущее приложение приложением для разработчиков.
    /// </summary>
    /// <value>
    ///   <c>true</c> если это приложение разработчика; иначе, <c>false</c>.
    /// </value>
    public bool isDeveloper {
        get {
            return type == Type.Developer_Android ||
                   type == Type.Developer_AndroidPro ||
                   type == Type.Developer_iPad ||
                   type == Type.Developer_iPadPro ||
                   type == Type.Developer_iPhone ||
                   type == Type.Developer_iPhonePro;
        }
    }

    private void Awake() {
        if(!isInit) {
            Init();
        }

        DontDestroyOnLoad(this);
    }
    
    private void OnDestroy() {
        runtimeAppInfo	=	null;
        isInit			=	false;
    }

    private void Init() {
        typeCache = GetAppType();
        platformCache = GetPlatform();
        isInit			=	true;
    }

    private static bool isInit;
    private Type GetAppType() {
        string	bundleID	=	string.Empty;
        if (Application.isEditor) {
            bundleID	= Constants.current.defaultBundleID;
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer) {
            bundleID	= AppInfoIOS.current.bundleID;
        }
        else if (Application.platform == RuntimePlatform.Android) {
            bundleID = AppInfoAndroid.current.bundleID;
        }

        return	Constants.GetDataFromPairArray(Constants.current.bundleIDs, bundleID);
    }

    private RuntimePlatform GetPlatform() {
        RuntimePlatform result	=	Application.platform;
        if (Application.isEditor) {
            if(type == Type.Developer_Android || type == Type.Developer_AndroidPro || type == Type.Android || type == Type.Android_Pro) {
                result	= RuntimePlatform.Android;
            }
            else if(type == Type.Developer_iPad || type == Type.Developer_iPadPro || type == Type.Developer_iPhone || type == Type.Developer_iPhonePro ||
                    type == Type.IPhone_HD || type == Type.IPhone_HD_Pro || type == Type.IPhone_Lite || type == Type.IPhone_Pro) {
                result	= RuntimePlatform.IPhonePlayer;
            }
        }

        return result;
    }
}
