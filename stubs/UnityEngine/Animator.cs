// Stand-in for the Unity engine (UnityEngine): Animator, AnimatorStateInfo, AvatarIKGoal. Written from the project's callers; not Unity's code.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum AvatarIKGoal { LeftFoot, RightFoot, LeftHand, RightHand }

	public struct AnimatorStateInfo
	{
		readonly string m_state;
		readonly float m_time;

		internal AnimatorStateInfo(string state, float time)
		{
			m_state = state;
			m_time = time;
		}

		// Every state lasts one second.
		public float normalizedTime => m_time;
		public bool IsName(string name) { return m_state != null && Animator.ShortName(m_state) == Animator.ShortName(name); }
	}

	// No animation: keeps the parameters and the state last played, whose time grows with scaled time × speed;
	// the events the host adds for a state call their method on the object's scripts once that time is reached.
	public class Animator : Behaviour
	{
		internal static readonly Dictionary<string, List<(float time, string method)>> s_events = new Dictionary<string, List<(float, string)>>();
		static readonly Dictionary<int, string> s_names = new Dictionary<int, string>();
		Dictionary<string, object> m_parameters = new Dictionary<string, object>();
		string m_state;
		float m_time;
		List<(float time, string method)> m_pending = new List<(float, string)>();

		public float speed { get; set; } = 1f;
		public RuntimeAnimatorController runtimeAnimatorController { get; set; }
		public Avatar avatar { get; set; }
		public bool isInitialized => gameObject.activeInHierarchy;

		internal override void Copied()
		{
			base.Copied();
			m_parameters = new Dictionary<string, object>(m_parameters);
			m_pending = new List<(float, string)>(m_pending);
		}

		internal static string ShortName(string state) { return state.Substring(state.LastIndexOf('.') + 1); }

		public static int StringToHash(string name)
		{
			uint h = 2166136261;
			foreach (char c in name)
				h = (h ^ c) * 16777619;
			s_names[(int)h] = name;
			return (int)h;
		}

		// Keyed by the state's name (a "Layer.State" path or the short name).
		public static void AddEvent(string stateName, float time, string methodName)
		{
			StringToHash(stateName);
			if (!s_events.TryGetValue(ShortName(stateName), out List<(float, string)> list))
				s_events[ShortName(stateName)] = list = new List<(float, string)>();
			list.Add((time, methodName));
		}

		public void Play(string stateName) { Play(stateName, 0f); }
		public void Play(int stateNameHash) { Play(stateNameHash, 0, 0f); }
		/// <summary>
		/// The layer is ignored in this stub, whereas Unity plays the state on the given layer; a
		/// hash never passed to StringToHash or AddEvent becomes a state named "#" plus the number.
		/// </summary>
		public void Play(int stateNameHash, int layer, float normalizedTime)
		{
			Play(s_names.TryGetValue(stateNameHash, out string name) ? name : "#" + stateNameHash, normalizedTime);
		}

		/// <summary>
		/// Unity blends into the new state over transitionDuration, but this stub ignores the
		/// duration and switches at once, restarting the state at time zero.
		/// </summary>
		public void CrossFade(string stateName, float transitionDuration) { Play(stateName, 0f); }

		void Play(string state, float time)
		{
			m_state = state;
			m_time = time;
			m_pending = s_events.TryGetValue(ShortName(state), out List<(float time, string method)> list)
				? list.Where(e => e.time >= time).OrderBy(e => e.time).ToList() : new List<(float, string)>();
		}

		/// <summary>
		/// layerIndex is ignored here, so every layer reports the one state last played, whereas
		/// Unity keeps a current state for each layer.
		/// </summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(m_state, m_time); }

		public void SetFloat(string name, float value) { m_parameters[name] = value; }
		public float GetFloat(string name) { return m_parameters.TryGetValue(name, out object v) && v is float f ? f : 0f; }
		public void SetBool(string name, bool value) { m_parameters[name] = value; }
		public bool GetBool(string name) { return m_parameters.TryGetValue(name, out object v) && v is bool b && b; }

		// Inverse kinematics moves only the drawn bones, of which there are none.
		public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) { }
		public void SetIKPositionWeight(AvatarIKGoal goal, float value) { }
		public void SetLookAtPosition(Vector3 lookAtPosition) { }
		public void SetLookAtWeight(float weight) { }

		internal static void UpdateAll()
		{
			foreach (GameObject go in GameObject.s_all.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.m_components.ToArray())
						if (c is Animator a && a.enabled && a.m_state != null)
							a.Advance(Time.deltaTime * a.speed);
		}

		void Advance(float dt)
		{
			m_time += dt;
			while (m_pending.Count > 0 && m_pending[0].time <= m_time + 1e-5f && gameObject.activeInHierarchy)
			{
				string method = m_pending[0].method;
				m_pending.RemoveAt(0);
				foreach (Component c in m_gameObject.m_components.ToArray())
					if (c is MonoBehaviour mb && !mb.m_destroyed && EngineLoop.FindMethod(mb.GetType(), method, -1) is MethodInfo m)
						EngineLoop.Send(mb, method, m.GetParameters().Select(p => p.HasDefaultValue ? p.DefaultValue : p.ParameterType.IsValueType ? System.Activator.CreateInstance(p.ParameterType) : null).ToArray());
			}
		}
	}
}
