using System;
using UnityEngine;

namespace DarkTonic.PoolBoss {
	/// <summary>
	/// This class is used to hold each Pool's category.
	/// </summary>
	[Serializable]
	public class PoolBossCategory {
	    public bool IsEditing = false;
		/// <summary>
		/// CatName and ProspectiveName both start as the same uncategorized label.
		/// </summary>
		public string CatName = "[Uncategorized]";
		public bool IsExpanded = true;
		public string ProspectiveName = "[Uncategorized]";
	}
}
