/*
 * A listener that is told which action button type an input device triggered.
 */
namespace spherequest.common.input {
	public interface IInputDeviceActionButtonListener : IInputDeviceListener {
		void ActionTriggered(ActionButtonType type);
	}
}
