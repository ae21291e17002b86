/*
 * Declares an attribute for fields only, at most once per field, that takes two floats.
 */
using System;

namespace NaughtyAttributes
{
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
	public class MinMaxSliderAttribute : DrawerAttribute
	{
		public MinMaxSliderAttribute(float minValue, float maxValue)
		{
		}
	}
}
