/*
 * A sealed PlayerCharacterController subclass that adds no behavior. Unity also requires a
 * ResetObject component on it.
 */
using UnityEngine;

using spherequest.common.level.character;
using spherequest.common.level;

namespace spherequest.rapper
{
	[RequireComponent(typeof(ResetObject))]
	public sealed class PoliceCharacter : PlayerCharacterController
	{
		public PoliceCharacter ()
		{

		}
	}

}
