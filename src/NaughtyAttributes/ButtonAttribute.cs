using System;

namespace NaughtyAttributes
{
	/// <summary>
	/// Shows the method as a button in the inspector.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
	public class ButtonAttribute : NaughtyAttribute
	{
	}
}
