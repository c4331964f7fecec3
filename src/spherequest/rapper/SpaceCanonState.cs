/*
 * A canon's cycle: ready to fire, firing, then finished.
 */
using UnityEngine;

namespace spherequest.rapper {
	public enum SpaceCanonState
	{
		READY,
		STARTED,
		FINISHED
	}
}
