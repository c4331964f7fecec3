/*
 * The pause and resume contract, implemented by the space canon classes and their void zone.
 */
using UnityEngine;

namespace spherequest.common {
	public interface IPausableObject {
		void Pause();
		void Resume();
		
		bool IsPaused { get; }
	}
}
