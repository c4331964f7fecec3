/*
 * Base for input devices that keeps one listener list for tilt values and one for action buttons,
 * which subclasses feed through the protected Inform methods. The last value, the last button and
 * its time are stored after all listeners are notified. Because of that, a listener reading the
 * properties inside its callback still sees the previous values. Subclasses supply per-frame
 * polling in Update and calibration in ResetAxes.
 */
using UnityEngine;
using System.Collections.Generic;

namespace spherequest.common.input {
	public abstract class AbstractInputDeviceController : IInputDeviceController {
		
		/// <summary>
		/// Fractions of the screen width and height that subclasses use when sizing the side button
		/// regions.
		/// </summary>
		protected const float SIDE_BUTTON_WIDTH = 0.25f;
		protected const float SIDE_BUTTON_HEIGHT = 0.5f;
		
		/// <summary>
		/// Screen-space regions that subclasses fill in; they are used to classify touch positions.
		/// </summary>
		public Rect JUMP_RECT_LEFT;
		public Rect JUMP_RECT_RIGHT;
		public Rect STRAFE_RECT_LEFT;
		public Rect STRAFE_RECT_RIGHT;
		public Rect BRAKE_BOTTOM_RECT;
		
		private float lastKnownAcceleration;
		private ActionButtonType lastFiredEvent;
		private float lastFiredTime;
		private List<IInputDeviceAccelerationListener> inputListeners;
		private List<IInputDeviceActionButtonListener> actionListeners;
		
		
		public AbstractInputDeviceController () {
			inputListeners = new List<IInputDeviceAccelerationListener>();
			actionListeners = new List<IInputDeviceActionButtonListener>();
		}
		
		public float LastKnownAcceleration {
			get {return lastKnownAcceleration;}
		}
		
		public ActionButtonType LastFiredEvent {
			get {return lastFiredEvent;}
		}
		
		public float LastFiredTime {
			get {return lastFiredTime;}
		}
		
		/// <summary>
		/// List.Add accepts duplicates, so a listener added twice is notified twice per event.
		/// </summary>
		public void AddListener(IInputDeviceAccelerationListener listener) {
			inputListeners.Add(listener);
		}
		
		public void AddListener(IInputDeviceActionButtonListener listener) {
			actionListeners.Add(listener);
		}
		
		/// <summary>
		/// List.Remove drops only the first matching entry.
		/// </summary>
		public void RemoveListener(IInputDeviceAccelerationListener listener) {
			inputListeners.Remove(listener);
		}
		
		public void RemoveListener(IInputDeviceActionButtonListener listener) {
			actionListeners.Remove(listener);
		}
		
		protected void InformAccelerationListener(float value) {
			// Adding or removing a listener from inside a callback changes the list during
			// foreach, which throws InvalidOperationException.
			foreach(IInputDeviceAccelerationListener listener in inputListeners) {
				listener.DeviceInputAcc(value);
			}
			lastKnownAcceleration =  value;
		}
		
		protected void InformActionButtonListener(ActionButtonType buttonType) {
			foreach(IInputDeviceActionButtonListener listener in actionListeners) {
				listener.ActionTriggered(buttonType);
			}
			lastFiredEvent = buttonType;
			// Time.time records when the button fired, in seconds since the game started.
			lastFiredTime = Time.time;
		}
		
		
		public abstract void Update();
		
		public abstract void ResetAxes();
	}
}
