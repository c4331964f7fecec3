/*
 * An obsolete rapper level that adds a reference to the space canon manager.
 */
using UnityEngine;
using spherequest.common.level;

namespace spherequest.rapper {
	[System.Obsolete]
	public class RapperLevel : Level {
		public SpaceCanonManager canonManager;

		public RapperLevel() {}
	}
}
