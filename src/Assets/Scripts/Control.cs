using UnityEngine;

/// <summary>
/// Синглтон для удобной работы с параметрами управления игрой.
/// </summary>
public class Control : MonoBehaviour {
    public enum Type {
        Joystick,
        Accelerometer,
    }

    public event System.Action<Control, Type> OnControlChanged;

    private static Control control;

    /// <summary>
    /// Синглтон класса. Если его нету в текущей сцене, то будет создан.
    /// </summary>
    /// <value>
    /// The current.
    /// </value>
    public static Control current {
        get {
            if(control == null) {
                control	=	FindObjectOfType(typeof(Control)) as Control;
            }

            if(control == null) {
                control	= new GameObject("Control").AddComponent<Control>();
            }

            return control;
        }
    }

    /// <summary>
    /// Тип управления рыбкой. Если параметр не был задан принимается значение по умолчанию. Сохранение значения в память.
    /// </summary>
    /// <value>
    /// The type.
    /// </value>
    public Type type {
        get {
            return PlayerPrefs.HasKey(Constants.CONTROL) ? (Type)PlayerPrefs.GetInt(Constants.CONTROL) : Constants.current.defaultControl;
        }
        set {
            if(type == value)
                return;

            PlayerPrefs.SetInt(Constants.CONTROL, (int)value);

            if(OnControlChanged != null) {
                OnControlChanged(this, value);
            }
        }
    }

    /// <summary>
    /// Чувствительность акселерометра. Если параметр не был задан принимается значение по умолчанию. Сохранение значения в память.
    /// </summary>
    /// <value>
    /// The sensitivity.
    /// </value>
    public float sensitivity {
        get {
            return PlayerPrefs.GetFloat(Constants.SENSITIVITY, Constants.current.defaultSensitivity);
        }
        set {
            PlayerPrefs.SetFloat(Constants.SENSITIVITY, Mathf.Clamp(value, Constants.current.sensitivityInterval.x, Constants.current.sensitivityInterval.y));
        }
    }

    /// <summary>
    /// Положение акселерометра. Если параметр не был задан принимается значение по умолчанию. Сохранение значения в память.
    /// </summary>
    /// <value>
    /// The accelerometer position.
    /// </value>
    public Vector3 accelerometerPosition {
        get {
            Vector3 result	= new Vector3(-0.9f, 0.0f, -0.6f);
            if (PlayerPrefs.HasKey(Constants.ACCELEROMETER)) {
                string[] array	= PlayerPrefs.GetString(Constants.ACCELEROMETER).Split(Constants.seporator[0]);
                if(array.Length == 3) {
                    result			= new Vector3(float.Parse(array[0]), float.Parse(array[1]), float.Parse(array[2]));
                }
            }

            return result;
        }
        set {
            PlayerPrefs.SetString(Constants.ACCELEROMETER, value.x + Constants.seporator + value.y + Constants.seporator + value.z);
        }
    }

    private void OnDestroy() {
        control	= null;
    }
}
