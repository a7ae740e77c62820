// Stand-in for the game engine's animation: animator parameters and states, legacy animation
// clips and curves. There is no art here, so a clip or state is only a name and a length: the
// scene says what its clips and states do through the host-side members (AddState, StateEnded,
// ClipStarted, ClipEnded), as a controller or clip asset with its events would.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public struct AnimatorStateInfo
	{
	}

	public class StateMachineBehaviour : ScriptableObject
	{
		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}

	public class Animator : Behaviour
	{
		Dictionary<string, float> floats = new Dictionary<string, float>();
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		Dictionary<string, KeyValuePair<float, StateMachineBehaviour[]>> states = new Dictionary<string, KeyValuePair<float, StateMachineBehaviour[]>>();
		float stateEnds;

		/// <summary>The state playing now; empty when the controller rests in its default state.</summary>
		public string currentState { get; private set; } = "";

		/// <summary>Host side: raised when a state of known length ends, where a clip's events fire.</summary>
		public event Action<string> StateEnded;

		/// <summary>Host side, the controller's content: a state of the given length, entered by Play or
		/// when the bool parameter of its name turns true, with the behaviours on it.</summary>
		public void AddState(string name, float length, params StateMachineBehaviour[] behaviours) =>
			states[name] = new KeyValuePair<float, StateMachineBehaviour[]>(length, behaviours);

		public void SetFloat(string name, float value) => floats[name] = value;

		/// <summary>Moves the parameter toward the value, closing deltaTime / dampTime of the gap.</summary>
		public void SetFloat(string name, float value, float dampTime, float deltaTime)
		{
			float current = GetFloat(name);
			floats[name] = dampTime <= 0f ? value : current + (value - current) * Mathf.Clamp01(deltaTime / dampTime);
		}

		public float GetFloat(string name) => floats.TryGetValue(name, out float v) ? v : 0f;

		public void SetBool(string name, bool value)
		{
			bool was = GetBool(name);
			bools[name] = value;
			if (value && !was && states.ContainsKey(name) && currentState != name) Play(name);
		}

		public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;

		public void Play(string stateName)
		{
			currentState = stateName;
			if (states.TryGetValue(stateName, out var state)) stateEnds = Time.time + state.Key;
		}

		internal override void EngineUpdate(float dt)
		{
			if (!states.TryGetValue(currentState, out var state) || Time.time < stateEnds) return;
			string ended = currentState;
			currentState = "";
			foreach (StateMachineBehaviour b in state.Value) b.OnStateExit(this, new AnimatorStateInfo(), 0);
			StateEnded?.Invoke(ended);
		}

		internal override void OnCopied()
		{
			floats = new Dictionary<string, float>(floats);
			bools = new Dictionary<string, bool>(bools);
			states = new Dictionary<string, KeyValuePair<float, StateMachineBehaviour[]>>(states);
			StateEnded = null;
		}
	}

	/// <summary>Legacy clip player. Every clip is known here and lasts clipLength seconds; playing the
	/// clip that is already playing goes on with it rather than starting it again.</summary>
	public class Animation : Behaviour
	{
		public float clipLength = 1f;
		string playing;
		float ends;

		/// <summary>Host side: raised as a clip starts and when it ends, where its keys and events act.</summary>
		public event Action<string> ClipStarted, ClipEnded;

		public bool isPlaying => playing != null;

		public bool Play(string animation)
		{
			if (playing == animation) return true;
			string stopped = playing;
			playing = animation;
			ends = Time.time + clipLength;
			if (stopped != null && stopped != animation) ClipEnded?.Invoke(stopped);
			ClipStarted?.Invoke(animation);
			return true;
		}

		public void CrossFade(string animation) => Play(animation);

		public bool IsPlaying(string name) => playing == name;

		internal override void EngineUpdate(float dt)
		{
			if (playing == null || Time.time < ends) return;
			string ended = playing;
			playing = null;
			ClipEnded?.Invoke(ended);
		}

		internal override void OnCopied()
		{
			ClipStarted = ClipEnded = null;
		}
	}

	public class AnimationCurve
	{
		float startTime, startValue, endTime, endValue;
		public WrapMode preWrapMode, postWrapMode;

		public AnimationCurve() { }

		/// <summary>A curve that eases in and out between two keys with flat tangents.</summary>
		public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd) =>
			new AnimationCurve { startTime = timeStart, startValue = valueStart, endTime = timeEnd, endValue = valueEnd };

		public float Evaluate(float time)
		{
			float length = endTime - startTime;
			if (length <= 0f) return startValue;
			float t = time - startTime;
			WrapMode wrap = t < 0f ? preWrapMode : t > length ? postWrapMode : WrapMode.Clamp;
			if (wrap == WrapMode.PingPong) t = Mathf.PingPong(t, length);
			else if (wrap == WrapMode.Loop) t = Mathf.Repeat(t, length);
			else t = Mathf.Clamp(t, 0f, length);
			float u = t / length;
			return startValue + (endValue - startValue) * u * u * (3f - 2f * u);
		}
	}
}
