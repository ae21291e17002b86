/*
 * A memberless drawer attribute for properties, not fields, allowed once and inherited.
 */
using System;

namespace NaughtyAttributes
{
	[AttributeUsage(
		AttributeTargets.Property,
		AllowMultiple = false,
		Inherited = true)]
	public class ShowNativePropertyAttribute : DrawerAttribute
	{
	}
}
