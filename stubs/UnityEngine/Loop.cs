// Stand-in for the Unity engine (UnityEngine): the frame loop (EngineLoop), MonoBehaviour, coroutines, Time, Input. Written from the project's callers; not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		// Awake ran; Start ran; OnEnable was sent and OnDisable not yet.
		internal bool m_awoken, m_started, m_live;

		internal override void Copied()
		{
			base.Copied();
			m_awoken = m_started = m_live = false;
		}

		internal void Activated(bool on)
		{
			if (!on)
			{
				Deactivated(false);
				return;
			}
			if (!m_awoken)
			{
				m_awoken = true;
				EngineLoop.Send(this, "Awake");
			}
			if (enabled && !m_live && !m_destroyed && gameObject.activeInHierarchy)
			{
				m_live = true;
				EngineLoop.Send(this, "OnEnable");
			}
		}

		internal void Deactivated(bool destroy)
		{
			if (m_live)
			{
				m_live = false;
				EngineLoop.Send(this, "OnDisable");
			}
			StopAllCoroutines();
			if (destroy && m_awoken)
				EngineLoop.Send(this, "OnDestroy");
		}

		internal override void EnabledChanged()
		{
			if (enabled && m_awoken && gameObject.activeInHierarchy)
				Activated(true);
			else if (!enabled && m_live)
			{
				m_live = false;
				EngineLoop.Send(this, "OnDisable");
			}
		}

		public Coroutine StartCoroutine(IEnumerator routine) { return StartCoroutine(routine, null); }
		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine((IEnumerator)EngineLoop.FindMethod(GetType(), methodName, 0).Invoke(this, null), methodName);
		}

		Coroutine StartCoroutine(IEnumerator routine, string methodName)
		{
			if (!gameObject.activeInHierarchy)
			{
				EngineLoop.Log("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { m_owner = this, m_routine = routine, m_name = methodName };
			EngineLoop.s_routines.Add(co);
			co.Resume();
			return co;
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null)
				routine.m_done = true;
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine co in EngineLoop.s_routines)
				if (ReferenceEquals(co.m_owner, this) && co.m_name == methodName)
					co.m_done = true;
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine co in EngineLoop.s_routines)
				if (ReferenceEquals(co.m_owner, this))
					co.m_done = true;
		}
	}

	public sealed class WaitForSeconds
	{
		internal readonly float m_seconds;
		public WaitForSeconds(float seconds) { m_seconds = seconds; }
	}

	// Resumed once a frame after Update: yield null waits a frame, WaitForSeconds scaled time,
	// a nested IEnumerator or Coroutine (or an AsyncOperation) until it is done.
	public sealed class Coroutine
	{
		internal MonoBehaviour m_owner;
		internal IEnumerator m_routine;
		internal string m_name;
		internal bool m_done;
		int m_frame;
		double m_until;
		object m_wait;

		internal bool Ready => Time.s_frame > m_frame && Time.s_time >= m_until - 1e-6
			&& !(m_wait is Coroutine co && !co.m_done) && !(m_wait is AsyncOperation op && !op.isDone);

		internal void Resume()
		{
			m_frame = Time.s_frame;
			bool more;
			try
			{
				more = m_routine.MoveNext();
			}
			catch (Exception e)
			{
				EngineLoop.LogException(e);
				more = false;
			}
			if (!more)
			{
				m_done = true;
				return;
			}
			object current = m_routine.Current;
			m_until = current is WaitForSeconds w ? Time.s_time + w.m_seconds : 0;
			m_wait = current is IEnumerator inner ? m_owner.StartCoroutine(inner) : current;
		}
	}

	public static class EngineLoop
	{
		/// <summary>
		/// Every frame here lasts exactly 0.02 s of unscaled time, so outside FixedUpdate
		/// Time.deltaTime is always 0.02 times timeScale, unlike Unity, where the length of a frame
		/// follows real elapsed time.
		/// </summary>
		const double Frame = 0.02;
		internal static readonly List<Coroutine> s_routines = new List<Coroutine>();
		internal static readonly List<(Object obj, double time)> s_destroys = new List<(Object, double)>();
		static readonly Dictionary<(Type, string, int), MethodInfo> s_methods = new Dictionary<(Type, string, int), MethodInfo>();
		static double s_fixedTime;

		// Debug.Log lines, "Application.Quit", "Handheld.Vibrate" and script exceptions.
		public static event Action<string> Trace;

		internal static void Log(string line) { Trace?.Invoke(line); }

		internal static void LogException(Exception e)
		{
			if (e is TargetInvocationException && e.InnerException != null)
				e = e.InnerException;
			string stack = string.Join("\n", (e.StackTrace ?? "").Split('\n').Select(s => s.TrimEnd())
				.TakeWhile(s => !s.Contains(" System.Reflection.") && !s.Contains("InvokeStub_")).Take(3));
			Log("Exception: " + e.GetType().Name + ": " + e.Message + "\n" + stack);
		}

		// One frame: FixedUpdate per 0.02 s of scaled time (then the trigger checks), Start, Update,
		// coroutines, animators, LateUpdate, then the destroys that are due.
		public static void Step()
		{
			Input.NextFrame();
			Time.s_frame++;
			Time.s_delta = (float)(Frame * Time.timeScale);
			Time.s_time += Frame * Time.timeScale;
			Time.s_unscaled += Frame;
			Starts();
			while (s_fixedTime + Frame <= Time.s_time + 1e-6)
			{
				s_fixedTime += Frame;
				Time.s_inFixed = true;
				Broadcast("FixedUpdate");
				Time.s_inFixed = false;
				Collider.CheckTriggers();
			}
			Starts();
			Broadcast("Update");
			foreach (Coroutine co in s_routines.ToArray())
				if (!co.m_done && co.Ready)
					co.Resume();
			s_routines.RemoveAll(co => co.m_done);
			Animator.UpdateAll();
			Broadcast("LateUpdate");
			foreach (var d in s_destroys.ToArray())
				if (d.time <= Time.s_time + 1e-6)
				{
					s_destroys.Remove(d);
					Object.DestroyNow(d.obj);
				}
		}

		// Steps frames until that much unscaled time has passed.
		public static void Run(float seconds)
		{
			double end = Time.s_unscaled + seconds - 1e-6;
			while (Time.s_unscaled < end)
				Step();
		}

		// Destroys every object and clears time, input, prefabs, scene-load handlers, the PlayerPrefs cache and animator events.
		public static void Reset()
		{
			foreach (GameObject go in GameObject.s_all)
			{
				go.m_destroyed = true;
				foreach (Component c in go.m_components)
					c.m_destroyed = true;
			}
			GameObject.s_all.Clear();
			s_routines.Clear();
			s_destroys.Clear();
			s_fixedTime = 0;
			Time.s_frame = 0;
			Time.s_time = Time.s_unscaled = Time.s_delta = 0;
			Time.timeScale = 1f;
			Input.Reset();
			Collider.s_touching.Clear();
			Resources.Reset();
			SceneManagement.SceneManager.Clear();
			PlayerPrefs.s_values = null;
			Animator.s_events.Clear();
			Application.quitRequested = false;
		}

		static IEnumerable<MonoBehaviour> Live()
		{
			foreach (GameObject go in GameObject.s_all.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.m_components.ToArray())
						if (c is MonoBehaviour mb && mb.enabled && mb.m_awoken && !mb.m_destroyed && go.activeInHierarchy)
							yield return mb;
		}

		static void Starts()
		{
			foreach (MonoBehaviour mb in Live())
				if (!mb.m_started)
				{
					mb.m_started = true;
					if (Send(mb, "Start") is IEnumerator routine)
						mb.StartCoroutine(routine);
				}
		}

		static void Broadcast(string message)
		{
			foreach (MonoBehaviour mb in Live())
				if (mb.m_started)
					Send(mb, message);
		}

		// The method of that name on the script's own type or a base (private too); argCount -1 takes any.
		internal static MethodInfo FindMethod(Type type, string name, int argCount)
		{
			if (!s_methods.TryGetValue((type, name, argCount), out MethodInfo found))
			{
				for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == name && (argCount < 0 || m.GetParameters().Length == argCount));
				s_methods[(type, name, argCount)] = found;
			}
			return found;
		}

		// Calls a message on a script; an exception is logged and the loop goes on, as Unity does.
		internal static object Send(MonoBehaviour target, string message, params object[] args)
		{
			MethodInfo m = FindMethod(target.GetType(), message, args.Length);
			if (m == null)
				return null;
			try
			{
				return m.Invoke(target, args.Length == 0 ? null : args);
			}
			catch (TargetInvocationException e)
			{
				LogException(e.InnerException);
				return null;
			}
		}
	}

	public static class Time
	{
		internal static int s_frame;
		internal static double s_time, s_unscaled;
		internal static float s_delta;
		internal static bool s_inFixed;

		public static float deltaTime => s_inFixed ? fixedDeltaTime : s_delta;
		public static float unscaledDeltaTime => s_frame == 0 ? 0f : 0.02f;
		/// <summary>
		/// Fixed at 0.02 with no setter in this stub, unlike Unity, where Time.fixedDeltaTime can
		/// be set; unscaledDeltaTime above is likewise a constant rather than measured real time.
		/// </summary>
		public static float fixedDeltaTime => 0.02f;
		public static float time => (float)s_time;
		public static float timeScale { get; set; } = 1f;
	}

	/// <summary>
	/// Values here are just declaration order (Space is 5, A is 20), unlike Unity's KeyCode, whose
	/// values follow character codes (Space is 32), so casting numbers to or from KeyCode gives
	/// different keys.
	/// </summary>
	public enum KeyCode
	{
		None, Backspace, Tab, Return, Escape, Space, UpArrow, DownArrow, RightArrow, LeftArrow,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Mouse0, Mouse1, Mouse2
	}

	// Fed by the host: a pressed key (or KeyCode.Mouse0 + button) reads down for the next frame only.
	public static class Input
	{
		static HashSet<KeyCode> s_pressed = new HashSet<KeyCode>(), s_down = new HashSet<KeyCode>(), s_before = new HashSet<KeyCode>();

		public static void PressKey(KeyCode key) { s_pressed.Add(key); }
		/// <summary>
		/// Reads the same set as GetKeyDown, so a key counts as held only on the one frame after
		/// PressKey, unlike Unity, where GetKey stays true on every frame the key is held.
		/// </summary>
		public static bool GetKey(KeyCode key) { return s_down.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return s_down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return s_before.Contains(key) && !s_down.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }

		internal static void NextFrame()
		{
			s_before = s_down;
			s_down = s_pressed;
			s_pressed = new HashSet<KeyCode>();
		}

		internal static void Reset()
		{
			s_pressed.Clear();
			s_down.Clear();
			s_before.Clear();
		}
	}
}
