/*
 * A memberless drawer attribute for fields, allowed once per field and inherited.
 */
using System;

namespace NaughtyAttributes
{
	[AttributeUsage(
		AttributeTargets.Field,
		AllowMultiple = false,
		Inherited = true)]
	public class ReorderableListAttribute : DrawerAttribute
	{
	}
}
