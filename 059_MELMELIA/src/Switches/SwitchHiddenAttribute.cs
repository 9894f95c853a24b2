/*
 * Marker attribute for a switch property, inherited by overriding properties.
 */
using System;

namespace MELMELIA.Switches
{
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
	public class SwitchHiddenAttribute :
		Attribute
	{
	}
}
