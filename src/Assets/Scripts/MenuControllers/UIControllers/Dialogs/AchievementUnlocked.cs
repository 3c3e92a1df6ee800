/*
 * Holds the text view and icon for an achievement notice and has no buttons.
 */
using UnityEngine;

public class AchievementUnlocked : MenuController
{
	public UITextView achievementID;
	public UIIndicator achievementIcon;
	
	protected override void RegisterButtons(){
		
	}
	
  protected override void UnRegisterButtons (){
	}
}
