// Stand-in for the InControl input library: devices with named controls, keyboard profiles read through
// the engine stand-in's Input, and the InputManager that updates them once a frame before the scripts' Update.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace InControl
{
	public enum InputControlType { None, LeftStickX, LeftStickY, Action1, Action2, Action3, Action4, Menu }

	public class InputControl
	{
		float value;
		bool state, lastState;
		public float Value { get { return value; } }
		public bool State { get { return state; } }
		public bool IsPressed { get { return state; } }
		public bool WasPressed { get { return state && !lastState; } }
		public static implicit operator bool(InputControl c) { return c.State; }

		internal void Update(float v)
		{
			lastState = state;
			value = v;
			state = Math.Abs(v) > 0.5f;
		}
	}

	public class TwoAxisInputControl
	{
		public float X { get; private set; }
		public float Y { get; private set; }
		public readonly InputControl Left = new InputControl(), Right = new InputControl(), Up = new InputControl(), Down = new InputControl();
		public static implicit operator Vector2(TwoAxisInputControl c) { return new Vector2(c.X, c.Y); }

		internal void Update(float x, float y)
		{
			X = x;
			Y = y;
			Left.Update(Math.Max(0, -x));
			Right.Update(Math.Max(0, x));
			Up.Update(Math.Max(0, y));
			Down.Update(Math.Max(0, -y));
		}
	}

	public class InputDevice
	{
		/// <summary>
		/// Internal in this stub, while InControl's InputDevice.Null is public.
		/// </summary>
		internal static readonly InputDevice Null = new InputDevice("None");
		public string Name, Meta = "";
		readonly Dictionary<InputControlType, InputControl> controls = new Dictionary<InputControlType, InputControl>();
		readonly Dictionary<InputControlType, float> held = new Dictionary<InputControlType, float>();
		public readonly TwoAxisInputControl Direction = new TwoAxisInputControl();

		public InputDevice(string name) { Name = name; }

		public InputControl GetControl(InputControlType type)
		{
			InputControl c;
			if (!controls.TryGetValue(type, out c)) controls[type] = c = new InputControl();
			return c;
		}

		public InputControl LeftStickX { get { return GetControl(InputControlType.LeftStickX); } }
		public InputControl LeftStickY { get { return GetControl(InputControlType.LeftStickY); } }
		public InputControl Action1 { get { return GetControl(InputControlType.Action1); } }
		public InputControl Action2 { get { return GetControl(InputControlType.Action2); } }
		public InputControl Action3 { get { return GetControl(InputControlType.Action3); } }
		public InputControl Action4 { get { return GetControl(InputControlType.Action4); } }
		public bool MenuWasPressed { get { return GetControl(InputControlType.Menu).WasPressed; } }

		/// <summary>The host's hand on a gamepad: the control reads this value from the next update on.</summary>
		public void SetState(InputControlType type, float value) { held[type] = value; }

		protected virtual float Read(InputControlType type) { float v; return held.TryGetValue(type, out v) ? v : 0f; }

		internal bool Update()
		{
			bool used = false;
			foreach (InputControlType t in Enum.GetValues(typeof(InputControlType)))
			{
				if (t == InputControlType.None) continue;
				GetControl(t).Update(Read(t));
				used |= GetControl(t).IsPressed;
			}
			Direction.Update(LeftStickX.Value, LeftStickY.Value);
			return used;
		}
	}

	public class UnityInputDevice : InputDevice
	{
		readonly UnityInputDeviceProfile profile;

		public UnityInputDevice(UnityInputDeviceProfile profile) : base(profile.Name)
		{
			this.profile = profile;
			Meta = profile.Meta;
		}

		protected override float Read(InputControlType type)
		{
			float v = base.Read(type);
			foreach (InputControlMapping m in profile.ButtonMappings.Concat(profile.AnalogMappings))
			{
				float s = m.Target == type ? m.Source.GetValue() * profile.Sensitivity : 0f;
				if (Math.Abs(s) > Math.Max(Math.Abs(v), profile.LowerDeadZone)) v = s;
			}
			return v;
		}
	}

	public interface InputControlSource { float GetValue(); }

	class KeyCodeSource : InputControlSource
	{
		public KeyCode negative, positive;
		public float GetValue() { return (Input.GetKey(positive) ? 1f : 0f) - (Input.GetKey(negative) ? 1f : 0f); }
	}

	public class InputControlMapping
	{
		public string Handle;
		public InputControlType Target;
		public InputControlSource Source;
	}

	public class UnityInputDeviceProfile
	{
		public string Name = "", Meta = "";
		public string[] SupportedPlatforms = new string[0];
		public float Sensitivity = 1f, LowerDeadZone;
		public InputControlMapping[] ButtonMappings = new InputControlMapping[0], AnalogMappings = new InputControlMapping[0];

		protected static InputControlSource KeyCodeButton(KeyCode key) { return new KeyCodeSource { positive = key }; }
		protected static InputControlSource KeyCodeAxis(KeyCode negative, KeyCode positive) { return new KeyCodeSource { negative = negative, positive = positive }; }
	}

	public static class InputManager
	{
		static List<InputDevice> devices = new List<InputDevice>();
		static InputDevice active = InputDevice.Null;
		public static event Action<InputDevice> OnDeviceAttached, OnDeviceDetached;

		public static List<InputDevice> Devices { get { return devices; } }
		/// <summary>The device last used, or a device with no input.</summary>
		public static InputDevice ActiveDevice { get { return active; } }
		public static bool MenuWasPressed { get { return devices.Any(d => d.MenuWasPressed); } }

		public static void AttachDevice(InputDevice device)
		{
			devices.Add(device);
			if (OnDeviceAttached != null) OnDeviceAttached(device);
		}

		public static void DetachDevice(InputDevice device)
		{
			devices.Remove(device);
			if (active == device) active = InputDevice.Null;
			if (OnDeviceDetached != null) OnDeviceDetached(device);
		}

		internal static void Update()
		{
			foreach (InputDevice d in devices.ToArray())
				if (d.Update()) active = d;
		}

		internal static void Reset()
		{
			devices = new List<InputDevice>();
			active = InputDevice.Null;
			OnDeviceAttached = OnDeviceDetached = null;
		}
	}
}
