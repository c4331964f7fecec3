/*
 * Provides an animation manager whose actions do nothing, for characters that need the event
 * interfaces but have no clips to play.
 */
namespace spherequest.common.level.character.animation
{
	public class DummyAnimationManager : AnimationManager
	{
		/// <summary>
		/// Skipping base.Start leaves every clip name null.
		/// </summary>
		public override void Start ()
		{
			//nothing
		}

		/// <summary>
		/// Because walk never sets the flag, the inherited Update never plays anything.
		/// </summary>
		public override void walk ()
		{
		}

		public override void strafeLeft ()
		{
		}

		public override void strafeRight ()
		{
		}

		public override void lowJump ()
		{
		}

		public override void doubleJump ()
		{
		}

		public override void ducking ()
		{
		}

		public override void idle ()
		{
		}

		public override void jump ()
		{
		}

		public override void die ()
		{
		}

		public override void obstacleHit ()
		{
		}

		public override void dodgeLeft ()
		{
		}

		public override void dodgeRight ()
		{
		}
	
		public override void speedUp ()
		{
		}

		public override void slowDown ()
		{
		}
	}
}
