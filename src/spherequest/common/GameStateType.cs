using UnityEngine;

namespace spherequest.common {
	/// <summary>
	/// Game state type.
	/// </summary>
	public enum GameStateType {
		INIT, INTRO, MENU, LEVELSELECTION, INGAME, PAUSEMENU, ERROR, FINISHED
	};
}
