/*
 * Declares a drawer attribute for fields only, once per field, taking a name, a float and a
 * ProgressBarColor.
 */
using System;

namespace NaughtyAttributes
{
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
	public class ProgressBarAttribute : DrawerAttribute
	{
		public ProgressBarAttribute(string name, float maxValue, ProgressBarColor color)
		{
		}
	}
}
