/*
 * Settings menu that toggles mute, vibration and control type in place and opens the calibration,
 * sensitivity, language or main menus. RegisterButtons routes every button to one handler and
 * syncs the indicators and button visibility with the current settings. The vibration button is
 * optional and is skipped when unassigned. The handler tells buttons apart by GameObject name.
 */
using UnityEngine;

public class SettingsController : MenuController 
{
	public UIButton uibBack;
	
	public UIButton uibMute;
	public UIButton uibVibration;
	public UIButton uibControl;
	public UIButton uibCalibration;
	public UIButton uibSensitivity;
	public UIButton uibLanguage;
	
	public UIIndicator uiiMute;
	public UIIndicator uiiVibration;
	public UIIndicator uiiControl;
	
	public MenuController mcSensitivity;
	public MenuController mcCalibration;
	public MenuController mcMainMenu;
	public MenuController mcLanguage;
	
	
	protected override void RegisterButtons ()
	{
		uibLanguage.onClicked		+= OnButtonClicked;		
		uibBack.onClicked 			+= OnButtonClicked;
		
		uibMute.onClicked 			+= OnButtonClicked;

				
		uibControl.onClicked 		+= OnButtonClicked;
		uibCalibration.onClicked 	+= OnButtonClicked;
		uibSensitivity.onClicked 	+= OnButtonClicked;
		
		if(uibVibration != null)
		{
			uibVibration.onClicked += OnButtonClicked;
		
			// Indicator state 0 means vibration is on. For mute, 0 means not muted.
			uiiVibration.ChangeState(Game.current.vibration ? 0 : 1);
		}
		
		// Calibration is offered only for accelerometer control and sensitivity only for the
		// joystick. The control toggle below keeps this pairing.
		uibCalibration.show = Control.current.type == Control.Type.Accelerometer;
		uibSensitivity.show = Control.current.type == Control.Type.Joystick;
		
		
		uiiMute.ChangeState(!Game.current.mute ? 0 : 1);
		uiiControl.ChangeState(Control.current.type == Control.Type.Joystick ? 0 : 1);
	}
	
	protected override void UnRegisterButtons ()
	{
		uibLanguage.onClicked		-= OnButtonClicked;
		uibBack.onClicked 			-= OnButtonClicked;
		
		uibMute.onClicked 			-= OnButtonClicked;
		if(uibVibration != null)
		{
			uibVibration.onClicked -= OnButtonClicked;
		}
		uibControl.onClicked 		-= OnButtonClicked;
		uibCalibration.onClicked 	-= OnButtonClicked;
		uibSensitivity.onClicked 	-= OnButtonClicked;	
	}
	
	private void OnButtonClicked(UIButton b)
	{
		SoundManager.playOnce(SoundManager.Clip.Click);
		// Buttons are matched by name, not by reference, so two buttons sharing a name would
		// always take the first matching branch.
		if(b.name == uibBack.name)
		{DelegateControl(mcMainMenu);}
		else if(b.name == uibCalibration.name)
		{DelegateControl(mcCalibration);}
		else if(b.name == uibSensitivity.name)
		{DelegateControl(mcSensitivity);}
		else if(b.name == uibLanguage.name)
		{DelegateControl(mcLanguage);}
		else if(b.name == uibMute.name)
		{
			bool mute = Game.current.mute;
			Game.current.mute = !mute;
			// Uses the old value: unmuting (old mute true) shows state 0, which matches the
			// pairing set in RegisterButtons.
			uiiMute.ChangeState(mute ? 0 : 1);	
		}
		else if(uibVibration != null && b.name == uibVibration.name)
		{
			bool vibration = Game.current.vibration;
			Game.current.vibration = !vibration;
			// !vibration is the new value, so state 0 is shown when vibration is now on, as in
			// RegisterButtons.
			uiiVibration.ChangeState(!vibration ? 0 : 1);
		}
		else if(b.name == uibControl.name)
		{
			if( Control.current.type == Control.Type.Joystick)
			{
				Control.current.type = Control.Type.Accelerometer;
				uiiControl.ChangeState(1);
				
				uibCalibration.show = true;
				uibSensitivity.show = false;
			}
			else 
			{
				Control.current.type = Control.Type.Joystick;
				uiiControl.ChangeState(0);
				
				uibCalibration.show = false;
				uibSensitivity.show = true;
			}
		}
	}
}
