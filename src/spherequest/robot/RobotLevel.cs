/*
 * Robot level data: the electrons to deliver and the place to deliver them.
 */
using UnityEngine;
using spherequest.common.level;

namespace spherequest.robot {
	public class RobotLevel : Level {
		public Electron[] levelElectrons;
		public LandingPlace landingPlace;
	}
}
