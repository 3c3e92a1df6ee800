/*
 * Sets the level parameter to Localization when localization has no language in use.
 */
using UnityEngine;

public class LocalizationDecorator : Decorator 
{	
	
	protected override void Job (MenuController mc)
	{
		if(!Localization.current.useLanguage)
		{
			Level.current.param = Level.Param.Localization;
		}
	}
}
