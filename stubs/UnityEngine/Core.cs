// Stand-in for the game engine (not the engine itself): objects, components, behaviours and the
// frame loop that a host (the example or a test) drives. Objects are built inactive, their fields
// set, then activated, as a scene hands its saved fields in before Awake. The only hierarchy is a
// transform's parent, which it moves with: activating or destroying an object leaves others as they are.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get => objectName; set => objectName = value; }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) => !(a == b);

		public static implicit operator bool(Object o) => !(o == null);

		public override bool Equals(object other) => other is Object o ? this == o : other == null && this == null;

		public override int GetHashCode() => base.GetHashCode();

		public override string ToString() => name;

		public static void Destroy(Object obj) => Destroy(obj, 0f);

		/// <summary>Destroys the object at the end of the frame in which its delay runs out.</summary>
		public static void Destroy(Object obj, float t)
		{
			if (obj != null) Engine.QueueDestroy(obj, Time.time + t);
		}

		/// <summary>A copy of the object with copies of its components and their field values;
		/// references to the original's own parts point at the copy's. The copy comes in active, as
		/// a prefab's does.</summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			if (original is GameObject go) return (T)(Object)Engine.Clone(go, position, rotation);
			if (original is Component c)
			{
				GameObject copy = Engine.Clone(c.gameObject, position, rotation);
				return (T)(Object)copy.components[c.gameObject.components.IndexOf(c)];
			}
			return (T)original.MemberwiseClone();
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		internal bool active;
		internal readonly List<Component> components = new List<Component>();
		readonly Transform ownTransform;

		public GameObject(string name = "GameObject")
		{
			this.name = name;
			ownTransform = new Transform();
			Attach(ownTransform);
			Engine.objects.Add(this);
		}

		public Transform transform => ownTransform;
		public bool activeSelf => active;

		public void SetActive(bool value) => Engine.SetActive(this, value);

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T t && !c.destroyed) return t;
			return default;
		}

		/// <summary>Host side: adds a component; on an active object its Awake and OnEnable run at
		/// once.</summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			Attach(c);
			if (active && c is MonoBehaviour mb) Engine.Wake(mb);
			return c;
		}

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			Engine.components.Add(c);
		}

		public static GameObject FindWithTag(string tag)
		{
			foreach (GameObject go in Engine.objects)
				if (go.active && go.tag == tag) return go;
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.objects.FindAll(go => go.active && go.tag == tag).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		internal bool Running => gameObject.active && !destroyed && (!(this is Behaviour b) || b.enabled);

		/// <summary>The engine's own per-frame work for this component (agents, animations).</summary>
		internal virtual void EngineUpdate(float dt) { }

		/// <summary>The engine's own per-fixed-step work for this component (rigidbodies).</summary>
		internal virtual void EngineFixedUpdate(float dt) { }

		/// <summary>Called on a fresh copy made by Instantiate, to copy state it must not share.</summary>
		internal virtual void OnCopied() { }

		internal Component Copy() => (Component)MemberwiseClone();
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get => isEnabled;
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (this is MonoBehaviour mb) Engine.EnabledChanged(mb);
				else EnabledChanged();
			}
		}

		/// <summary>The engine's own work when an engine component is turned on or off.</summary>
		internal virtual void EnabledChanged() { }
	}

	/// <summary>A script. Its messages (Awake, OnEnable, Start, Update, FixedUpdate, OnDisable,
	/// OnDestroy) are found by name, public or not, and called by the engine as the engine does.</summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, live;

		internal void Send(string message)
		{
			MethodInfo m = Engine.Message(GetType(), message);
			if (m == null) return;
			try { m.Invoke(this, null); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
		}

		internal override void OnCopied()
		{
			awoken = started = live = false;
		}
	}

	public class ScriptableObject : Object
	{
	}

	/// <summary>A pose in the world, or relative to a parent it moves with (the parent's scale is not
	/// applied). Instantiate copies an object without its children.</summary>
	public class Transform : Component
	{
		Transform parentTransform;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		/// <summary>The transform this one moves with; setting it keeps the world pose.</summary>
		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				parentTransform = value;
				position = p;
				rotation = r;
			}
		}

		public Vector3 position
		{
			get => parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
			set => localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
		}

		public Quaternion rotation
		{
			get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
			set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
		}

		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
		public Vector3 right => rotation * Vector3.right;
		public Vector3 up => rotation * Vector3.up;

		/// <summary>Turns by Euler angles in the object's own space.</summary>
		public void Rotate(Vector3 eulers) => rotation = rotation * Quaternion.Euler(eulers);

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
	}

	/// <summary>Host side: what the engine does between the scripts. A host builds objects, calls
	/// Activate, then runs frames.</summary>
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		static float fixedClock;

		/// <summary>Runs after the scripts' Update each frame (input devices).</summary>
		internal static event Action AfterUpdate;

		/// <summary>Runs when the host starts a new run; stand-ins clear their state on it.</summary>
		internal static event Action Resetting;

		/// <summary>A new run of the program: no objects, time at zero, default gravity, no saved
		/// prefs unless kept, and every stand-in back to its first state.</summary>
		public static void Reset(bool keepPrefs = false)
		{
			foreach (GameObject go in objects) go.destroyed = true;
			foreach (Component c in components) c.destroyed = true;
			objects.Clear();
			components.Clear();
			doomed.Clear();
			fixedClock = 0f;
			Time.Reset();
			Physics.gravity = new Vector3(0f, -9.81f, 0f);
			if (!keepPrefs) PlayerPrefs.DeleteAll();
			Input.EndFrame();
			Resetting?.Invoke();
		}

		/// <summary>Activates objects together, as a scene loading: all are marked active first, then
		/// each behaviour gets Awake and OnEnable in order.</summary>
		public static void Activate(params GameObject[] gameObjects)
		{
			var turnedOn = new List<GameObject>();
			foreach (GameObject go in gameObjects)
				if (!go.active && !go.destroyed) { go.active = true; turnedOn.Add(go); }
			foreach (GameObject go in turnedOn) WakeAll(go);
		}

		internal static void SetActive(GameObject go, bool value)
		{
			if (go.destroyed || go.active == value) return;
			go.active = value;
			if (value) WakeAll(go);
			else
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour mb) Disable(mb);
		}

		static void WakeAll(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (!go.active) return;
				if (c is MonoBehaviour mb) Wake(mb);
			}
		}

		internal static void Wake(MonoBehaviour mb)
		{
			if (mb.destroyed) return;
			if (!mb.awoken) { mb.awoken = true; mb.Send("Awake"); }
			if (mb.enabled && !mb.live && mb.gameObject.active) { mb.live = true; mb.Send("OnEnable"); }
		}

		static void Disable(MonoBehaviour mb)
		{
			if (!mb.live) return;
			mb.live = false;
			mb.Send("OnDisable");
		}

		internal static void EnabledChanged(MonoBehaviour mb)
		{
			if (!mb.gameObject.active || mb.destroyed) return;
			if (mb.enabled) Wake(mb);
			else Disable(mb);
		}

		internal static MethodInfo Message(Type type, string name)
		{
			if (messages.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (found != null) break;
			}
			messages[(type, name)] = found;
			return found;
		}

		/// <summary>One frame: pending Starts, the fixed steps that fit (FixedUpdate, then the
		/// physics), Update, the engine's own components, then the end-of-frame destroys.</summary>
		public static void Frame(float deltaTime = 1f / 60f)
		{
			Time.BeginFrame(deltaTime);
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour mb && mb.live && !mb.started && mb.Running) { mb.started = true; mb.Send("Start"); }

			fixedClock += deltaTime;
			while (fixedClock >= Time.fixedDeltaTime)
			{
				fixedClock -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				foreach (Component c in components.ToArray())
					if (c is MonoBehaviour mb && mb.live && mb.started && mb.Running) mb.Send("FixedUpdate");
				foreach (Component c in components.ToArray())
					if (c.Running) c.EngineFixedUpdate(Time.fixedDeltaTime);
				Time.deltaTime = deltaTime;
			}

			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour mb && mb.live && mb.started && mb.Running) mb.Send("Update");
			AfterUpdate?.Invoke();
			foreach (Component c in components.ToArray())
				if (c.Running) c.EngineUpdate(deltaTime);

			Input.EndFrame();
			EndOfFrameDestroys();
		}

		/// <summary>Runs frames until the given game time has passed.</summary>
		public static void Run(float seconds, float deltaTime = 1f / 60f)
		{
			int frames = Mathf.RoundToInt(seconds / deltaTime);
			for (int i = 0; i < frames; i++) Frame(deltaTime);
		}

		internal static void QueueDestroy(Object obj, float when) => doomed.Add(new KeyValuePair<Object, float>(obj, when));

		static void EndOfFrameDestroys()
		{
			foreach (KeyValuePair<Object, float> entry in doomed.ToArray())
			{
				if (entry.Value > Time.time + 1e-4f) continue;
				doomed.Remove(entry);
				if (entry.Key is GameObject go) DestroyNow(go);
				else if (entry.Key is Component c && !c.destroyed)
				{
					if (c is MonoBehaviour mb) { Disable(mb); if (mb.awoken) mb.Send("OnDestroy"); }
					c.destroyed = true;
					c.gameObject.components.Remove(c);
					components.Remove(c);
				}
				else entry.Key.destroyed = true;
			}
		}

		static void DestroyNow(GameObject go)
		{
			if (go.destroyed) return;
			SetActive(go, false);
			go.destroyed = true;
			foreach (Component c in go.components)
			{
				if (c is MonoBehaviour mb && mb.awoken) mb.Send("OnDestroy");
				c.destroyed = true;
				components.Remove(c);
			}
			objects.Remove(go);
		}

		internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation)
		{
			var copy = new GameObject(original.name + "(Clone)") { tag = original.tag, layer = original.layer };
			var map = new Dictionary<Object, Object> { [original] = copy, [original.transform] = copy.transform };
			copy.transform.localScale = original.transform.localScale;
			foreach (Component c in original.components)
			{
				if (c == original.transform) continue;
				Component part = c.Copy();
				part.destroyed = false;
				part.OnCopied();
				copy.Attach(part);
				map[c] = part;
			}
			foreach (Component part in copy.components)
				for (Type t = part.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						Remap(part, f, map);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.active = true;
			WakeAll(copy);
			return copy;
		}

		static void Remap(Component part, FieldInfo f, Dictionary<Object, Object> map)
		{
			object value = f.GetValue(part);
			if (value is Object o && map.TryGetValue(o, out Object mine)) f.SetValue(part, mine);
			else if (value is Array array && !f.IsInitOnly)
			{
				Array own = (Array)array.Clone();
				for (int i = 0; i < own.Length; i++)
					if (own.GetValue(i) is Object e && map.TryGetValue(e, out Object m)) own.SetValue(m, i);
				f.SetValue(part, own);
			}
		}
	}
}
