// Stand-in for a touch-joystick input package: named axes with a value, an enabled flag and a
// sensitivity, and named on-screen controls that can be shown or hidden. An axis given a direct
// transform drives it each frame, as the joystick does: "Vertical" moves it along its forward,
// "Horizontal" turns it about the world up, by value times sensitivity per second.
using System.Collections.Generic;
using UnityEngine;

public static class ETCInput
{
	class Axis
	{
		public float value;
		public bool enabled = true;
		public float sensitivity = 1f;
		public Transform directTransform;
	}

	static readonly Dictionary<string, Axis> axes = new Dictionary<string, Axis>();
	static readonly Dictionary<string, bool> controlsVisible = new Dictionary<string, bool>();

	static ETCInput()
	{
		Engine.Resetting += () => { axes.Clear(); controlsVisible.Clear(); };
		Engine.AfterUpdate += DriveTransforms;
	}

	/// <summary>The axis of that name, made on first use with value 0, enabled, sensitivity 1.</summary>
	static Axis Get(string name)
	{
		if (!axes.TryGetValue(name, out Axis a))
		{
			a = new Axis();
			axes[name] = a;
		}
		return a;
	}

	/// <summary>The axis's value; a disabled axis reads 0.</summary>
	public static float GetAxis(string axisName)
	{
		Axis a = Get(axisName);
		return a.enabled ? a.value : 0f;
	}

	public static void SetAxisSensitivity(string axisName, float sensitivity) => Get(axisName).sensitivity = sensitivity;

	/// <summary>The transform the axis drives each frame; null drives none.</summary>
	public static void SetAxisDirecTransform(string axisName, Transform transform) => Get(axisName).directTransform = transform;

	public static void SetAxisEnabled(string axisName, bool enabled) => Get(axisName).enabled = enabled;

	public static void SetControlVisible(string controlName, bool visible) => controlsVisible[controlName] = visible;

	/// <summary>Sets the axis's value back to 0.</summary>
	public static void ResetAxis(string axisName) => Get(axisName).value = 0f;

	/// <summary>Host side: the finger on the joystick sets the axis's value.</summary>
	public static void SetAxisValue(string axisName, float value) => Get(axisName).value = value;

	/// <summary>Host side.</summary>
	public static float GetAxisSensitivity(string axisName) => Get(axisName).sensitivity;

	/// <summary>Host side.</summary>
	public static bool GetAxisEnabled(string axisName) => Get(axisName).enabled;

	/// <summary>Host side: controls are visible until hidden.</summary>
	public static bool GetControlVisible(string controlName) =>
		!controlsVisible.TryGetValue(controlName, out bool visible) || visible;

	/// <summary>After the scripts' Update: each enabled axis with a live direct transform and a
	/// value moves ("Vertical") or turns ("Horizontal") it.</summary>
	static void DriveTransforms()
	{
		foreach (KeyValuePair<string, Axis> entry in axes)
		{
			Axis a = entry.Value;
			Transform t = a.directTransform;
			if (!a.enabled || a.value == 0f || t == null) continue;
			float amount = a.value * a.sensitivity * Time.deltaTime;
			if (entry.Key == "Vertical") t.position = t.position + t.forward * amount;
			else if (entry.Key == "Horizontal") t.rotation = Quaternion.AngleAxis(amount, Vector3.up) * t.rotation;
		}
	}
}
