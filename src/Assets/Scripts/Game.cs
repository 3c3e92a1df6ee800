using UnityEngine;

/// <summary>
/// Синглтон для удобной работы с параметрами игры.
/// </summary>
public class Game {
    private static Game game;
    private Game(){
        game = this;
    }

    public enum Difficulty {
        Easy,
        Normal,
        Hard,
    }

    /// <summary>
    /// Синглтон класса. Так как Game не монобехавиор, его синглтон не проверяет существование в текущей сцене.
    /// </summary>
    /// <value>
    /// The current.
    /// </value>
    public static Game current {
        get {
            // The constructor stores itself in game, so only the first access creates an instance.
            return game == null ? new Game() : game;
        }
    }

    /// <summary>
    /// Управляет паузой в игре.
    /// </summary>
    /// <value>
    /// The pause.
    /// </value>
    public bool pause {
        get {
            // Paused means exactly timeScale 0. A slow-motion scale such as 0.5 reads as not
            // paused, and unpausing always resets the scale to 1.0.
            return Time.timeScale == 0.0f;
        }
        set {
            Time.timeScale = value ? 0.0f : 1.0f;
        }
    }

    /// <summary>
    /// Управляет мьютом игры. Если параметр не был задан принимается значение по умолчанию. Сохранение значения в память.
    /// </summary>
    /// <value>
    /// The mute.
    /// </value>
    public bool	mute {
        get {
            // The value is stored as bool.ToString() text ("True"/"False") so that bool.Parse can
            // read it back.
            return PlayerPrefs.HasKey(Constants.MUTE) ? bool.Parse(PlayerPrefs.GetString(Constants.MUTE)) : false;
        }
        set {
            PlayerPrefs.SetString(Constants.MUTE, value.ToString());
            // Only AudioSources already in the scene at the moment of setting are updated; later
            // ones keep their own volume. Unmuting forces every volume to 1.0, discarding any
            // per-source level.
            foreach(AudioSource audioSource in Object.FindSceneObjectsOfType(typeof(AudioSource))) {
                audioSource.volume = value ? 0.0f : 1.0f;
            }
        }
    }

    /// <summary>
    /// Управляет вибрацией игры. Если параметр не был задан принимается значение по умолчанию. Сохранение значения в память.
    /// </summary>
    /// <value>
    /// The vibration.
    /// </value>
    public bool vibration {
        get {
            return PlayerPrefs.HasKey(Constants.VIBRATION) ? bool.Parse(PlayerPrefs.GetString(Constants.VIBRATION)) : true;
        }
        set {
            PlayerPrefs.SetString(Constants.VIBRATION, value.ToString());
        }
    }

    /// <summary>
    /// Управляет сложностью игры. Если параметр не был задан принимается значение по умолчанию. Сохранение значения в память.
    /// </summary>
    /// <value>
    /// The difficulty.
    /// </value>
    public Difficulty	difficulty {
        get {
            // The stored int is cast without a range check; Easy only applies when the key is
            // absent.
            return (Difficulty)(PlayerPrefs.HasKey(Constants.DIFFICULTY) ? PlayerPrefs.GetInt(Constants.DIFFICULTY) : (int)Difficulty.Easy);
        }
        set {
            PlayerPrefs.SetInt(Constants.DIFFICULTY, (int)value);
        }
    }
}
