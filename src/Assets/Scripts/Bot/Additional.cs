/*
 * Concrete fish subclass that adds no members to the Fish base.
 */
using UnityEngine;

public class Additional : Fish
{
	
}
