/*
 * An abstract, memberless base under NaughtyAttribute that the field and property drawer
 * attributes extend.
 */
namespace NaughtyAttributes
{
	public abstract class DrawerAttribute : NaughtyAttribute
	{
	}
}
