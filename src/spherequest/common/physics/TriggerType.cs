/*
 * Nests three enums under one sealed class for dodge and strafe sides and jump heights, each with
 * None as its last member.
 */
namespace spherequest.common.physics
{
    public sealed class TriggerType
    {
        public enum Dodge
        {
            Left,
            Right,
            None,
        }

        public enum Strafe
        {
            Left,
            Right,
            None,
        }

        public enum Jump
        {
            Low,
            Normal,
            None
        }
    }
}
