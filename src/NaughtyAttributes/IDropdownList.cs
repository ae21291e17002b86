using System.Collections.Generic;

namespace NaughtyAttributes
{
	/// <summary>
	/// The display names and values that a dropdown offers, in order.
	/// </summary>
	public interface IDropdownList : IEnumerable<KeyValuePair<string, object>>
	{
	}
}
