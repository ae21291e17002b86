/*
 * Declares a drawer attribute for fields only, once per field, taking an integer width and height.
 */
using System;

namespace NaughtyAttributes
{
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = false, Inherited = true)]
	public class ShowAssetPreviewAttribute : DrawerAttribute
	{
		public ShowAssetPreviewAttribute(int width, int height)
		{
		}
	}
}
