/*
 * Plays the character's animation clips in response to player movement events, choosing clip names
 * by the character type set on the component. Start fills one name field per action, and any name
 * left null means that action plays nothing. Every action method clears the walking flag except
 * walk, which sets it, and speedUp and slowDown, which leave it alone. While the flag is set,
 * Update replays the run clip every frame, so walking continues until another action is called.
 */
using UnityEngine;
using UnityEngine.UI;
using spherequest.common.events;

namespace spherequest.common.level.character.animation
{
	/// <summary>
	/// Animation manager controls the player animations depending on player events.
	/// </summary>
	[RequireComponent(typeof(Animation))]
public class AnimationManager : MonoBehaviour, IPlayerEventTarget , IAnimationEventTarget
	{

		/// <summary>
		/// Each name field is looked up by Animation.Play; a null value skips playback for that
		/// action.
		/// </summary>
		private string runAnimationName;
		private string jumpAnimationName;
		private string idleAnimationName;
		private string dodgeAnimationName;
		private string hitAnimationName;
		private string dieAnimationName;
		private string strafeLeftAnimationName;
		private string strafeRightAnimationName;
		private string duckingAnimationName;
		private string speedUpAnimationName;
		private string slowDownAnimationName;

		/// <summary>
		/// The selected character type. Must be set in inspector.
		/// </summary>
		public CharacterType selectedCharacterType;
		/// <summary>
		/// Set only by walk and cleared by most other actions; Update reads it to keep the run clip
		/// going.
		/// </summary>
		private bool isWalking;

		public CharacterType SelectedCharacterType{ get{return selectedCharacterType;} }

		/// <summary>
		/// Initilalizes the animations by selected character type.
		/// </summary>
		public virtual void Start ()
		{
			// Start must run before any action method, since the name fields stay null until it
			// does.
			switch (selectedCharacterType) {
			case CharacterType.ROBOT:
				runAnimationName = "Springbot_RENNEN";
				jumpAnimationName = "Springbot_SPRUNG_1";
				idleAnimationName = "Springbot_IDLE_1";
				dodgeAnimationName = "Springbot_SPRUNG_1";
				hitAnimationName = "Springbot_VERLETZT_1";
				dieAnimationName = "Springbot_VERLETZT_1";
				// The robot has no strafe or speed-up clips of its own, so it reuses the run clip,
				// and ducking and slow-down are left silent.
				strafeLeftAnimationName = runAnimationName;
				strafeRightAnimationName = runAnimationName;
				duckingAnimationName = null;
				speedUpAnimationName = runAnimationName;
				slowDownAnimationName = null;
				break;
			case CharacterType.RAPPER:
				runAnimationName = "Rapper_RIG|player_run";
				jumpAnimationName = "Rapper_RIG|player_jump";
				idleAnimationName = "Rapper_RIG|player_idle";
				dodgeAnimationName = "Rapper_RIG|player_dodge";
				// No hit or die clip exists for this type, so die and obstacleHit fall back to a
				// log message.
				hitAnimationName = null;
				dieAnimationName = null;
				strafeLeftAnimationName = runAnimationName;
				strafeRightAnimationName = runAnimationName;
				duckingAnimationName = null;
				speedUpAnimationName = runAnimationName;
				slowDownAnimationName = null;
				break;
			case CharacterType.ALIEN:
				runAnimationName = "Alien_RIG|player_run";
				jumpAnimationName = "Alien_RIG|player_jump";
				idleAnimationName = "Alien_RIG|player_idle";
				dodgeAnimationName = "Alien_RIG|player_dodge";
				hitAnimationName = null;
				dieAnimationName = null;
				strafeLeftAnimationName = runAnimationName;
				strafeRightAnimationName = runAnimationName;
				duckingAnimationName = null;
				speedUpAnimationName = runAnimationName;
				slowDownAnimationName = null;
				break;
			// An unrecognised type leaves every name null, so all actions silently play nothing.
			default:
				Debug.LogWarning ("Unknown character type! " + selectedCharacterType.ToString ());
				break;
			}
		}

		/// <summary>
		/// Animates the player if the player is walking.
		/// </summary>
		public void Update ()
		{
			// Because walk sets isWalking again, this re-plays the run clip on every frame until
			// an action clears the flag.
			if (isWalking) {
				walk ();
			}
		}

		public virtual void walk ()
		{
			isWalking = true;
			if (runAnimationName != null) {
				// The RequireComponent attribute on the class ensures an Animation component is
				// present on this object for this call.
				animation.Play (runAnimationName);
			}
		}

		public virtual void strafeLeft ()
		{
			if (strafeLeftAnimationName != null) {
				animation.Play (strafeLeftAnimationName);
			}
			// Clearing the flag stops Update from switching straight back to the run clip, even
			// though the strafe clip is the run clip for all three types.
			isWalking = false;
		}

		public virtual void strafeRight ()
		{
			if (strafeRightAnimationName != null) {
				animation.Play (strafeRightAnimationName);
			}
			isWalking = false;
		}

		public virtual void lowJump ()
		{
			isWalking = false;
			if (jumpAnimationName != null) {
				animation.Play (jumpAnimationName);
			}
		}

		public virtual void doubleJump ()
		{
			isWalking = false;
			if (jumpAnimationName != null) {
				animation.Play (jumpAnimationName);
			}
		}

		public virtual void ducking ()
		{
			if (duckingAnimationName != null) {
				animation.Play (duckingAnimationName);
			}
			isWalking = false;
		}

		public virtual void idle ()
		{
			isWalking = false;
			if (idleAnimationName != null) {
				animation.Play (idleAnimationName);
			}
		}

		public virtual void jump ()
		{
			isWalking = false;
			if (jumpAnimationName != null) {
				animation.Play (jumpAnimationName);
			}
		}

		public virtual void die ()
		{
			isWalking = false;
			if (dieAnimationName != null) {
				animation.Play (dieAnimationName);
			} else {
				// Reached for the rapper and alien types, whose dieAnimationName is null.
				Debug.Log ("TODO");
			}
		}

		public virtual void obstacleHit ()
		{
			isWalking = false;
			if (hitAnimationName != null) {
				animation.Play (hitAnimationName);
			} else {
				Debug.Log ("TODO");
			}
		}

		public virtual void dodgeLeft ()
		{
			isWalking = false;
			if (dodgeAnimationName != null) {
				animation.Play (dodgeAnimationName);
			}
		}

		public virtual void dodgeRight ()
		{
			isWalking = false;
			if (dodgeAnimationName != null) {
				animation.Play (dodgeAnimationName);
			}
		}
	
		/// <summary>
		/// The walking flag is left unchanged here, so a walking character keeps replaying the run
		/// clip in Update.
		/// </summary>
		public virtual void speedUp ()
		{
			if (speedUpAnimationName != null) {
				animation.Play (speedUpAnimationName);
			}
		}

		public virtual void slowDown ()
		{
			if (slowDownAnimationName != null) {
				animation.Play (slowDownAnimationName);
			}
		}

		/// <summary>
		/// Exposes the host object to callers that know this component only through its event
		/// interfaces.
		/// </summary>
		public GameObject asGameObject ()
		{
			return this.gameObject;
		}
	}
}
