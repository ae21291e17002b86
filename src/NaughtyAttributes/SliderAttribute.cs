/*
 * Declares a drawer attribute for fields only, once per field, taking two floats.
 */
using System;

namespace NaughtyAttributes
{
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
	public class SliderAttribute : DrawerAttribute
	{
		public SliderAttribute(float minValue, float maxValue)
		{
		}
	}
}
