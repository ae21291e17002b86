using System;

namespace NaughtyAttributes
{
	/// <summary>
	/// ValuesFieldName names the field, in the same class, that holds the choices.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
	public class DropdownAttribute : DrawerAttribute
	{
		public string ValuesFieldName { get; private set; }

		public DropdownAttribute(string valuesFieldName)
		{
			this.ValuesFieldName = valuesFieldName;
		}
	}
}
