using UnityEngine;

namespace spherequest.robot {
	/**
		<summary>
		 * Place, where electrons can move freely
		</summary>
	 */
	public class ElectronArea : MonoBehaviour {
		public float internalBorder;
		
		private Electron electron;
		
		public Electron Electron {
			get {
				return electron;
			}
			set {
				electron = value;
			}
		}
	}
}
