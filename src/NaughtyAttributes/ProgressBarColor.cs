/*
 * Lists the colours that ProgressBarAttribute accepts; Blue is the only member.
 */
namespace NaughtyAttributes
{
	public enum ProgressBarColor
	{
		Blue
	}
}
