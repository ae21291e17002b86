/*
 * Stores display-name and value pairs in insertion order, boxing each T as object, and duplicates
 * are kept. The explicit conversion copies every pair into a new DropdownList<object>, so later
 * Adds to either list do not show up in the other.
 */
using System.Collections;
using System.Collections.Generic;

namespace NaughtyAttributes
{
	public class DropdownList<T> : IDropdownList, IEnumerable<KeyValuePair<string, object>>
	{
		private List<KeyValuePair<string, object>> values = new List<KeyValuePair<string, object>>();

		public void Add(string displayName, T value)
		{
			this.values.Add(new KeyValuePair<string, object>(displayName, value));
		}

		public IEnumerator<KeyValuePair<string, object>> GetEnumerator()
		{
			return this.values.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		public static explicit operator DropdownList<object>(DropdownList<T> target)
		{
			DropdownList<object> dropdownList = new DropdownList<object>();

			foreach (var item in target)
			{
				dropdownList.Add(item.Key, item.Value);
			}

			return dropdownList;
		}
	}
}
