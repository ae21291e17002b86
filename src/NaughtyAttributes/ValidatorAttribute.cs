/*
 * An abstract, memberless NaughtyAttribute base, separate from DrawerAttribute and MetaAttribute.
 */
namespace NaughtyAttributes
{
	public abstract class ValidatorAttribute : NaughtyAttribute
	{
	}
}
