/*
 * A listener that receives a single float acceleration value from an input device.
 */
namespace spherequest.common.input {
	public interface IInputDeviceAccelerationListener : IInputDeviceListener {
		void DeviceInputAcc(float acc);
	}
}
