using System;

namespace NaughtyAttributes
{
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
	public class ProgressBarAttribute : DrawerAttribute
	{
		public string Name { get; private set; }
		public float MaxValue { get; private set; }
		public ProgressBarColor Color { get; private set; }

		public ProgressBarAttribute(string name, float maxValue, ProgressBarColor color)
		{
			this.Name = name;
			this.MaxValue = maxValue;
			this.Color = color;
		}
	}
}
