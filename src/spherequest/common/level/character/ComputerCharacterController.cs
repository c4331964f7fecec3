/*
 * Drives a non-player character that runs straight and then periodically turns, with jumping and
 * dodging switched off. Start records when the current straight run began and works out how long a
 * turn lasts. Each FixedUpdate either runs straight or sets turningFactor before handing off to
 * the base controller. When a turn ends, the timer is reset so the cycle repeats.
 */
using UnityEngine;

namespace spherequest.common.level.character
{
    public class ComputerCharacterController : AbstractCharacterController, IPausableObject {
        public float turnTime = 5f;
        public float turnAngleDeg = 180f;
        private float turnDuration = 0;
        private float counterStart = 0;


        public override void Start ()
        {
            base.Start ();
            canJump = false;
            canDodge = false;
            counterStart = Time.time;
            // This is turnAngleDeg divided by maxRotationSpeed, i.e. seconds per turn; e.g. a
            // speed of 90 and an angle of 180 give (360/90)/(360/180) = 4/2 = 2 seconds.
            turnDuration = ((360 / maxRotationSpeed) / (360 / turnAngleDeg));
        }

        public override void FixedUpdate ()
        {
            float turnEnd = counterStart + turnTime;
            float currentTime = Time.time;
            // A negative turnTime disables turning entirely, and before turnEnd the character
            // simply runs straight with the base movement.
            if (turnTime < 0 || turnEnd > currentTime) {
                base.FixedUpdate ();
                return;
            }
            // A zero duration arises when turnAngleDeg is 0, because 360/0 is infinite and
            // dividing by it gives 0, so a fixed two-thirds of a second is used instead.
            if (turnDuration == 0) {
                turnDuration = (2 / 3f);
            }
            float endRotation = turnEnd + turnDuration;
            // turningFactor must be set before the base FixedUpdate call, which consumes it;
            // resetting counterStart starts the next straight stretch.
            if (endRotation > Time.time) {
                turningFactor = 1;
            } else {
                turningFactor = 0;
                counterStart = Time.time;
            }
            base.FixedUpdate ();
        }

        /// <summary>
        /// Maps the input direction into the character's frame, then rotates it by the rotation
        /// that takes the character's backward axis onto its up axis.
        /// </summary>
        protected override void applyCameraRotation(ref Vector3 directionVector) {
            directionVector = transform.rotation * directionVector;
            Quaternion newLookAt = Quaternion.FromToRotation(transform.forward * -1, transform.up);
            directionVector = newLookAt * directionVector;
        }
    }
}
