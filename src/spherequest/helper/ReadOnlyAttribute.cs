/*
 * An empty PropertyAttribute that tags a serialized field and carries no data.
 */
using UnityEngine;

namespace spherequest.helper
{
	public class ReadOnlyAttribute : PropertyAttribute
	{
		public ReadOnlyAttribute() {}
	}

}
