/*
 * Holds game-wide settings in a scene component reached through the static current property, along
 * with the PlayerPrefs key strings and separators that Burse, Control and Level use.
 * Inspector-serialized fields are exposed through read-only properties, and a few of them derive
 * their values: the store link is formatted from a template, the number format is translated, the
 * default language is chosen from the device language, and an empty public key becomes null.
 * Per-platform and per-screen tables are stored as arrays of key/data pairs, which the two static
 * helpers at the end read either one key at a time or as a whole dictionary.
 */
using UnityEngine;
using System.Collections.Generic;

public class Constants : MonoBehaviour {

    /// <summary>
    /// Control and Level split stored strings on seporator[0] but join them with the whole string,
    /// so it has to stay a single character for values to read back correctly.
    /// </summary>
    public const string	seporator									=	":";	//	разделитель между ключом и значением в строке;
    public const string	subSeporator								=	";";	//	разделитель между парами;

    /// <summary>
    /// Each of these strings names a PlayerPrefs entry, and changing one makes any values saved
    /// under the old name unreachable.
    /// </summary>
    public const string	PARAM										=	"Param";							//	ключ настроек для сохранения последнего запуска (меню, уровень, резюме, локализация);			PlayerPrefs.SetInt(PARAM, int(Level.Param.Level)):
    public const string	RESUME										=	"Resaume0";							//	ключ настроек для сохранения последног уровня для резюме; ; PlayerPrefs.SetInt(RESUME, int(Level.Type.Lagoon)):
    public const string	DIFFICULTY									=	"Difficulty";						//	ключ настроек для сохранения сложности игры;			PlayerPrefs.SetInt(DIFFICULTY, int(Game.Difficulty.Easy)):
    public const string	IS_FREE										=	"IsFree";							//	ключ настроек для сохранения платной або бесплатной версии;	 PlayerPrefs.SetString(IS_FREE, bool):
    public const string	TUTORIAL									=	"Tutorial";							//	ключ настроек для сохранения просмотра туториала;		 PlayerPrefs.SetString(TUTORIAL, bool):
    public const string	MUTE										=	"Mute";								//	ключ настроек для сохранения мьюта;						 PlayerPrefs.SetString(MUTE, bool):
    public const string	VIBRATION									=	"Vibration";						//	ключ настроек для сохранения вибрации;					 PlayerPrefs.SetString(VIBRATION, bool):
    public const string	CONTROL										=	"Control";							//	ключ настроек для сохранения способа управления;		PlayerPrefs.SetInt(CONTROL, int(Control.Type.Joystick):
    public const string	ACCELEROMETER								=	"Accelerometer";					//	ключ настроек для сохранения положения отсчёта акселерометра;
    /// <summary>
    /// Level stores unlocked locations here as an alternating type number and 1/0 flag, each
    /// followed by the separator. For example, 2:1:3:0: means Lagoon is bought and ShallowWater is
    /// not.
    /// </summary>
    public const string LOCATION_CHOOSE								=	"LocationChoose0";
    public const string	SENSITIVITY									=	"Sensitivity";						//	ключ настроек для сохранения чувствительности акселерометра;
    public const string	RECOMMENDATION								=	"Recommendation";					//	ключ настроек для сохранения показа рекомендации
    public const string LOADING_INFO		                        =	"loadingInfo";
    public const string BONUS										= 	"bonus";
    public const string HIGHSCORE									= 	"Highscore";
    public const string FIRST_TIME									= 	"FirstTime";
    public const string ADS											= 	"ADs";
    public const string ITEMS										= 	"ItemsStore";
    public const string LANGUAGE									= 	"Language";
    /// <summary>
    /// Burse writes the balance with ToString, reads it back with int.Parse, and then clamps it
    /// into burseSize.
    /// </summary>
    public const string BURSE										= 	"Burce";
    public const string ACHIEVEMENTS								= 	"Achievements";
    public const string ACHIEVEMENTS_CONTROLLER						= 	"AchievementsController";
    
    /// <summary>
    /// The initializers below are only defaults, and values serialized on the scene's Constants
    /// component take their place.
    /// </summary>
    [SerializeField]
    private DeviceOrientation defaultOrientationValue = DeviceOrientation.LandscapeLeft;
    [SerializeField]
    private string	defaultBundleIDValue						=	"ru.ralmenex.test";				//	bundleID по умолчанию для теста на компьютере;
    //	более игры
    [SerializeField]
    private string	developer									=	"telralia";						//	имя разработчика для шаблона ссылки moreGameIOSURLFormat;
    [SerializeField]
    private string	moreGameAndroidURLValue						=	"https://market.android.com/developer?pub=Drasanix'+Apps+LTD";	//	ссылка на список игр в маркете, выгружаемся сразу в маркет;
    [SerializeField]
    private string	moreGameIOSURLFormat						=	"itms-apps://itunes.com/apps/{0}";	//	шаблон ссылки на список игр в маркете, выгружаемся в itunes;
    [SerializeField]
    private Vector2	sensitivityIntervalValue					=	new Vector2(2.0f, 15.0f);			//	границы чувствительности акселерометра;
    [SerializeField]
    private Vector2 burseSizeValue                              = new Vector2(0, 99999);
    [SerializeField]
    private Vector3	defaultAccelerometerPositionValue			=	new Vector3(-0.9f, 0.0f, -0.6f);	//	положение отсчёта по умолчанию;
    [SerializeField]
    private float defaultSensitivityValue						=	8.0f;								//	чувствительность аксцелерометра по умолчания;
    [SerializeField]
    private string	numFormatValue								=	"num_format";						//	формат вывода денег (зависит от локализации);
    [SerializeField]
    private int 	proBonusMonyValue							=	30000;								//	бонус в виде кол-ва монет при первом запуске pro;
    [SerializeField]
    private float	gameSpeedFactorValue						=	20.0f;								//	фактор скорости и сложности движения рыбки,

    [SerializeField]
    private string	facebookAndroidAppIDValue					=	"YOUR_FACEBOOK_APP_ID";				//	ид приложения в фейсбуке для андроида
    [SerializeField]
    private string	facebookIOSAppIDValue						=	"YOUR_FACEBOOK_APP_ID";				//	ид приложения в фейсбуке для ios
    
    /// <summary>
    /// The arrays from here on are lookup tables of Pair subclasses, read through
    /// GetDataFromPairArray or GetDictionaryFromPairArray. A key missing from a table yields
    /// default(Data) rather than an error.
    /// </summary>
    [SerializeField]
    private RuntimeAppInfoPairString[]								itemSuffixValues				=	new RuntimeAppInfoPairString[0];

    /// <summary>
    /// RuntimeAppInfo maps the running bundle ID to an app type through this table. An unlisted ID
    /// gives default(RuntimeAppInfo.Type), which is IPhone_Lite.
    /// </summary>
    [SerializeField]
    private StringPairRuntimeAppInfo[]								bundleIDValues					=	new StringPairRuntimeAppInfo[0];
    [SerializeField]
    private RuntimeAppInfoPairQuality[]								qualityValues					=	new RuntimeAppInfoPairQuality[0];
    [SerializeField]
    private RuntimeAppInfoPairProportion[]							proportionValues				=	new RuntimeAppInfoPairProportion[0];
    /// <summary>
    /// Level adds the offset matched to the current screen proportion to a level type to get a
    /// build index, and subtracts it to map back. For example, with an offset of 10, Lagoon (2)
    /// loads scene 12. A proportion that isn't listed gives an offset of 0.
    /// </summary>
    [SerializeField]
    private ProportionPairInt[]										sceneOffsetValues				=	new ProportionPairInt[0];
    /// <summary>
    /// Level.GetBoughtLocations starts from this table and then overlays the flags saved under
    /// LOCATION_CHOOSE, so saved entries win over these defaults.
    /// </summary>
    [SerializeField]
    private LevelTypePairBool[]										defaultLevelUnlockStateValue	=	new LevelTypePairBool[0];

    [SerializeField]
    private SystemLanguagePairString[]								languageResurceFilesValues		=	new SystemLanguagePairString[0];

    [SerializeField]
    private RuntimeAppInfoPairLableState[]							logoLableStateValues			=	new RuntimeAppInfoPairLableState[0];		//	видимость логотипа sf2?
    [SerializeField]
    private ProportionPairPosition[]								lablePositionValue				=	new ProportionPairPosition[0];		//	позиция логотипа sf2;
    [SerializeField]
    private MaterialQualityData[]									materialsQualityDataValues		=	new MaterialQualityData[0];	//	данные для подстановки текстур в материалы;
    [SerializeField]
    private FacebookMethodsPairStringParams[]						facebookParamsValue				=	new FacebookMethodsPairStringParams[0];	//	параметры фейсбука?
    /// <summary>
    /// Order matters here, because the first entry is the fallback for defaultLanguage.
    /// </summary>
    [SerializeField]
    private SystemLanguage[]										supportedLanguagesValues		=	{SystemLanguage.English, SystemLanguage.Spanish};	//	доступные локализации;

    [SerializeField]
    private Control.Type defaultControlValue						=	Control.Type.Joystick;	//	тип управления рыбкой по умолчанию;

    [SerializeField]
    private RuntimeAppInfoPairAdMobParams[]							adMobParamsValue				=	new RuntimeAppInfoPairAdMobParams[0];			//	id для AdMob;
    [SerializeField]
    private RuntimeAppInfoPairInneraciveParams[]					inneractiveParamsValue			=	new RuntimeAppInfoPairInneraciveParams[0];		//	id для Ineractive;
    [SerializeField]
    private RuntimeAppInfoPairOpenFeintParams[]						openfeintParamsValue			=	new RuntimeAppInfoPairOpenFeintParams[0];		//	id для OpenFeint;
    [SerializeField]
    private LevelTypePairString[]									openFeintLeaderboardsValue		=	new LevelTypePairString[0];	//	хранилка рекордов в OpenFeint для каждого уровня;

    [SerializeField]
    private string	openFeintHighScoresLeaderboardValue			=	"YOUR_OPENFEINT_LEADERBOARD_ID";		//	хранилка рекордов в OpenFeint для всей игры;

    [SerializeField]
    private string   androidPublicKeyValue        = string.Empty;

    [SerializeField]
    private StringPairString[] ofAchivementsValue;

    /// <summary>
    /// Generic base for every table entry. Each subclass below fixes Key and Data for one table,
    /// and because arrays of reference types are covariant, an array of any subclass can be passed
    /// straight to the helpers as Pair&lt;Key, Data&gt;[].
    /// </summary>
    [System.Serializable]
	public class Pair<Key, Data>	{
		public Key	key;
		public Data	data;
    }

    /// <summary>
    /// Pairs a material with the texture to use for each screen quality. It is not itself a Pair
    /// subclass, so the helpers cannot read it directly, but its inner data array can be passed to
    /// them.
    /// </summary>
    [System.Serializable]
    public class MaterialQualityData {
        public Material key;
        public QualityPairTexture[] data;

        [System.Serializable]
        public class QualityPairTexture : Pair<ScreenInfo.Quality, Texture> { }
    }
    [System.Serializable]
    public class FacebookMethodsPairStringParams : Pair<Facebook.MethodField, string> { }
    [System.Serializable]
    public class RuntimeAppInfoPairString : Pair<RuntimeAppInfo.Type, string> { }
    [System.Serializable]
    public class StringPairRuntimeAppInfo : Pair<string, RuntimeAppInfo.Type> { }
    [System.Serializable]
    public class RuntimeAppInfoPairStringArray : Pair<RuntimeAppInfo.Type, string[]> { }
    /// <summary>
    /// The key here is an int rather than an app type, and it is mapped to a ScreenInfo.Quality.
    /// </summary>
    [System.Serializable]
    public class RuntimeAppInfoPairQuality : Pair<int, ScreenInfo.Quality> { }
    [System.Serializable]
    public class RuntimeAppInfoPairProportion : Pair<RuntimeAppInfo.Type, ScreenInfo.Proportion> { }
    [System.Serializable]
    public class RuntimeAppInfoPairLableState : Pair<RuntimeAppInfo.Type, SF2LogoController.LableState> { }
    [System.Serializable]
    public class ProportionPairInt : Pair<ScreenInfo.Proportion, int> { }
    [System.Serializable]
    public class LevelTypePairBool : Pair<Level.Type, bool> { }
    [System.Serializable]
    public class SystemLanguagePairString : Pair<SystemLanguage, string> { }
    [System.Serializable]
    public class ProportionPairPosition : Pair<ScreenInfo.Proportion, Vector3> { }

    [System.Serializable]
    public class AdMobParams {
        public string id;
        public AdMobIOS.BannerSize size;
    }
    [System.Serializable]
    public class RuntimeAppInfoPairAdMobParams : Pair<RuntimeAppInfo.Type, AdMobParams> { }

    [System.Serializable]
    public class InneractiveParams {
        public Inneractive.AdPosition position;
        public int width;
        public int height;
    }
    [System.Serializable]
    public class RuntimeAppInfoPairInneraciveParams : Pair<RuntimeAppInfo.Type, InneractiveParams> { }

    [System.Serializable]
    public class OpenFeintParams {
        public string id;
        public string name;
        public string key;
        public string secret;
    }
    [System.Serializable]
    public class RuntimeAppInfoPairOpenFeintParams : Pair<RuntimeAppInfo.Type, OpenFeintParams> { }
    [System.Serializable]
    public class LevelTypePairString : Pair<Level.Type, string> { }
    [System.Serializable]
    public class StringPairString : Pair<string, string> { }

    /// <summary>
    /// Cache behind current. OnDestroy clears it, so a later access searches the scenes again.
    /// </summary>
    private static Constants constants;
    
    public DeviceOrientation defaultOrientation {
	   get { return defaultOrientationValue; }
    }

    public string defaultBundleID {
        get {
            return defaultBundleIDValue;
        }
    }
    
    /// <summary>
    /// Inserts developer into the {0} placeholder of moreGameIOSURLFormat on every read, so the two
    /// fields together make up the link.
    /// </summary>
    public string moreGameIOSURL {
        get {
            return string.Format(moreGameIOSURLFormat, developer);
        }
    }
    
    public string	moreGameANdroidURL {
		get {
			return	moreGameAndroidURLValue;
		}
	}
    
    public Vector2 sensitivityInterval {
        get {
            return sensitivityIntervalValue;
        }
    }
    
    public float defaultSensitivity {
        get {
            return defaultSensitivityValue;
        }
    }
    
    public Vector3 defaultAccelerometerPosition {
        get {
            return defaultAccelerometerPositionValue;
        }
    }
    
    public string numFormat {
        get {
            // Looks the key up through Localization.current on each access rather than caching the
            // result.
            return Localization.current.Translate(numFormatValue);
        }
    }
    
    public int proBonusMony {
        get {
            return proBonusMonyValue;
        }
    }
    
    public float gameSpeedFactor {
        get {
            return gameSpeedFactorValue;
        }
    }

    public Vector2 burseSize {
        get {
            // x is the lowest and y the highest balance that Burse allows.
            return burseSizeValue;
        }
    }

    public SystemLanguage[] supportedLanguages {
        get {
            return supportedLanguagesValues;
        }
    }
    
    public RuntimeAppInfoPairLableState[] logoLableStates {
        get {
            return logoLableStateValues;
        }
    }
    
    public Constants.SystemLanguagePairString[] languageResurceFiles {
        get {
            return languageResurceFilesValues;
        }
    }

    public Constants.StringPairRuntimeAppInfo[] bundleIDs {
        get {
            return bundleIDValues;
        }
    }
    
    public Constants.RuntimeAppInfoPairString[] itemSuffixes {
        get {
            return itemSuffixValues;
        }
    }
    
    public Constants.RuntimeAppInfoPairQuality[] qualityes {
        get {
            return qualityValues;
        }
    }

    public Constants.RuntimeAppInfoPairProportion[] proportions {
        get {
            return proportionValues;
        }
    }

    public ProportionPairInt[] sceneOffsets {
        get {
            return sceneOffsetValues;
        }
    }
    
    //	заблокированы ли уровни по умолчанию
    public LevelTypePairBool[] defaultLevelUnlockState {
        // Raw table. Level turns it into a dictionary in which later duplicate keys overwrite
        // earlier ones.
        get {
            return defaultLevelUnlockStateValue;
        }
    }
    
    public ProportionPairPosition[] lablePositions {
        get {
            return lablePositionValue;
        }
    }
        
    public FacebookMethodsPairStringParams[] facebookParams {
        get {
            return facebookParamsValue;
        }
    }
    
    public MaterialQualityData[] materialsQualityData {
        get {
            return materialsQualityDataValues;
        }
    }
    
    //	выбор дефолтного языка
    public SystemLanguage defaultLanguage {
        get {
            // Returns the device language when it appears in supportedLanguages, and otherwise the
            // first supported entry. With English and Spanish listed, a Spanish device gets
            // Spanish and a French one gets English.
            SystemLanguage	currentLanguage	=	Application.systemLanguage;
            foreach(SystemLanguage language in supportedLanguages) {
                if(language == currentLanguage) {
                    return currentLanguage;
                }
            }

            return supportedLanguages[0];
        }
    }

    public Control.Type defaultControl {
        get {
            return defaultControlValue;
        }
    }    
    
    public RuntimeAppInfoPairAdMobParams[] adMobParams {
        get {
            return adMobParamsValue;
        }
    }
    
    public RuntimeAppInfoPairInneraciveParams[] inneractiveParams {
        get {
            return inneractiveParamsValue;
        }
    }
    
    public RuntimeAppInfoPairOpenFeintParams[] openfeintParams {
        get {
            return openfeintParamsValue;
        }
    }
    
    public string	facebookAndroidAppID {
		get {
			return	facebookAndroidAppIDValue;
		}
	}
    
    public string	facebookIOSAppID {
		get {
			return	facebookIOSAppIDValue;
		}
	}
    
    public LevelTypePairString[] openFeintLeaderboards
    {
        get
        {
            return openFeintLeaderboardsValue;
        }
    }
    
    public string openFeintHighScoresLeaderboard
    {
        get
        {
            return openFeintHighScoresLeaderboardValue;
        }
    }


    public string androidPublicKey {
        get {
            // An empty inspector value comes back as null, so the absence of a key reads as null
            // rather than as an empty string.
            return androidPublicKeyValue == string.Empty ? null : androidPublicKeyValue;
        }
    }

    public StringPairString[] ofAchivements {
        get {
            return ofAchivementsValue;
        }
    }

    /// <summary>
    /// Unlike Burse, Control and Level, this getter never creates a component. With no Constants in
    /// the loaded scenes it returns null, so an instance has to be placed in a scene before
    /// anything reads it.
    /// </summary>
    public static Constants current {
        get {
            if(constants == null) {
                constants	= FindObjectOfType(typeof(Constants)) as Constants;
            }

            return constants;
        }
    }

    /// <summary>
    /// Keeps the object, along with its inspector values, alive across scene loads.
    /// </summary>
    private void Awake() {
        DontDestroyOnLoad(this);
    }

    /// <summary>
    /// Clears the cache so the next access to current searches the scenes again.
    /// </summary>
    private void OnDestroy() {
        constants	= null;
    }
    
    /// <summary>
    /// Performs a linear search and returns the data of the first entry whose key Equals the given
    /// one, or default(Data) when none match. For the scene offset table, that default is 0.
    /// </summary>
    public static Data GetDataFromPairArray<Key, Data>(Pair<Key, Data>[] array, Key key) {
        foreach(Pair<Key, Data> item in array) {
            if(item.key.Equals(key))
                return item.data;
        }

        return default(Data);
    }

    public static Dictionary<Key, Data> GetDictionaryFromPairArray<Key, Data>(Pair<Key, Data>[] array) {
        // Uses the indexer instead of Add, so a duplicate key overwrites the earlier entry instead
        // of throwing. An empty array gives an empty dictionary.
        Dictionary<Key, Data> result	=	new Dictionary<Key, Data>();
        foreach(Pair<Key, Data> item in array) {
            result[item.key]	=	item.data;
        }

        return result;
    }
}
