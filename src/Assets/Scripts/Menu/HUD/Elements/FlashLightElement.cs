using UnityEngine;

/// <summary>
/// This is HUD element of the FlashLight
/// </summary>
public class FlashLightElement : HUDElementController {

    #region Fields
    public UIButton uibLight;
    public UIIndicator uiiFlashLight;
    public Player player;
    public Color lightColor;
    public GameObject flashLight;
    private bool isShine;
    #endregion

    #region Properties
    private bool useFlashLight
    {
        get{return isShine;}
        set
        {
            isShine = value;
            Color ambientColor = RenderSettings.ambientLight;

            if(isShine)
            {
                RenderSettings.ambientLight = new Color(lightColor.r + ambientColor.r, 
                                                        lightColor.g + ambientColor.g, 
                                                        lightColor.b + ambientColor.b);
            }
            else
            {
                RenderSettings.ambientLight = new Color(-lightColor.r + ambientColor.r,
                                                        -lightColor.g + ambientColor.g,
                                                        -lightColor.b + ambientColor.b);
            }
        }
    }
    #endregion
    #region Methods
    private void Awake()
    {
        show = false;
    }


    private void Start()
    {
        
    }
    #endregion


    #region HUDElementController Overrides
    /// <summary>
    /// Register process for this HUD element on - suppord event of the uibLight button
    /// </summary>
    public override void Register()
    {
        uibLight.onClicked += OnButtonClicked;
    }


    /// <summary>
    /// UnRegister process for this HUD element on - disable support event of the uibLight button
    /// </summary>
    public override void UnRegister()
    {
        uibLight.onClicked -= OnButtonClicked;
    }
    #endregion


    #region Service Methods
    /// <summary>
    /// Even handler for the uibLight button - chage shine mode
    /// </summary>
    /// <param name="b"></param>
    private void OnButtonClicked(UIButton b)
    {
        useFlashLight = !useFlashLight;
        flashLight.SetActiveRecursively(useFlashLight);
        uiiFlashLight.ChangeState(useFlashLight?1:0);
    }


    /// <summary>
    /// Confirmation this element on HUD or off
    /// </summary>
    /// <param name="arg">Element existing flag</param>
    public void ConfimFlashLight(bool arg)
    {
        if (arg)
        {
            activeMe(this);
            if(!useFlashLight)
            {
                OnButtonClicked(uibLight);
            }
        }
        else
        {
            deactiveMe(this);
            if (useFlashLight)
            {
                OnButtonClicked(uibLight);
            }
        }
    }
    #endregion
}
