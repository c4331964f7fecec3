/*
 * An input device that is polled through Update. The listener's type decides which add or remove
 * overload applies: acceleration or action button.
 */
namespace spherequest.common.input {
	public interface IInputDeviceController {
		void Update();

		void AddListener(IInputDeviceAccelerationListener listener);
		void RemoveListener(IInputDeviceAccelerationListener listener);

		void AddListener(IInputDeviceActionButtonListener listener);
		void RemoveListener(IInputDeviceActionButtonListener listener);
	}
}
