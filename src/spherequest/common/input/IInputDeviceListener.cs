/*
 * Declares an empty interface; implementing it requires no members.
 */
namespace spherequest.common.input {
	public interface IInputDeviceListener {
	}
}
