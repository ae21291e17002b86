/*
 * An abstract NaughtyAttribute base that adds an integer Order, which is zero unless set.
 */
namespace NaughtyAttributes
{
	public abstract class MetaAttribute : NaughtyAttribute
	{
		private int order;

		public int Order
		{
			get
			{
				return this.order;
			}
			set
			{
				this.order = value;
			}
		}
	}
}
