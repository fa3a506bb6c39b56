// Stand-in for the Unity engine (UnityEngine): Resources, PlayerPrefs, JsonUtility, SceneManager, Application, Debug, Handheld, Screen, QualitySettings, attributes. Written from the project's callers; not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
	// Registered prefabs, then text files under the Resources folder, then a blank placeholder of the asked type.
	public static class Resources
	{
		static readonly Dictionary<string, GameObject> s_prefabs = new Dictionary<string, GameObject>();
		static readonly Dictionary<(string, Type), Object> s_loaded = new Dictionary<(string, Type), Object>();

		static string Root => Environment.GetEnvironmentVariable("GENUM_RESOURCES") is string root && root != ""
			? root : Path.Combine(AppContext.BaseDirectory, "Resources");

		// Takes the tree out of the scene. The root is kept active, so a prefab built inactive
		// (to keep its scripts from waking) still gives active copies.
		public static void RegisterPrefab(string path, GameObject prefab)
		{
			prefab.ChangeHierarchy(() => prefab.m_prefab = true);
			prefab.SetActive(true);
			s_prefabs[path] = prefab;
		}

		// With no type asked, the placeholder's type is read from the folder: sounds, textures, else a GameObject.
		public static Object Load(string path)
		{
			Type type = path.StartsWith("Sound/") ? typeof(AudioClip) : path.Contains("Texture/") ? typeof(Texture2D) : typeof(GameObject);
			return Load(path, type, true);
		}

		public static Object Load(string path, Type systemTypeInstance) { return Load(path, systemTypeInstance, false); }

		static Object Load(string path, Type type, bool anyType)
		{
			if (s_prefabs.TryGetValue(path, out GameObject prefab) && (anyType || type.IsAssignableFrom(typeof(GameObject))))
				return prefab;
			if (anyType || type.IsAssignableFrom(typeof(TextAsset)))
				foreach (string ext in new[] { ".txt", ".json", ".bytes" })
				{
					string file = Path.Combine(Root, path + ext);
					if (File.Exists(file))
						return Cache(path, typeof(TextAsset), () => new TextAsset(File.ReadAllBytes(file)));
				}
			// When no prefab or text file matches, this stub makes and caches a named blank object
			// of the asked type, whereas Unity's Resources.Load returns null for a missing asset.
			return Cache(path, type, () =>
			{
				Object blank = type == typeof(GameObject) ? new GameObject { m_prefab = true } : (Object)Activator.CreateInstance(type, true);
				blank.name = path.Substring(path.LastIndexOf('/') + 1);
				return blank;
			});
		}

		static Object Cache(string path, Type type, Func<Object> make)
		{
			if (!s_loaded.TryGetValue((path, type), out Object obj) || obj == null)
				s_loaded[(path, type)] = obj = make();
			return obj;
		}

		/// <summary>
		/// Returns an operation without unloading anything, unlike Unity, which frees the assets
		/// nothing references any more.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }

		internal static void Reset()
		{
			s_prefabs.Clear();
			s_loaded.Clear();
		}
	}

	// Kept in <GENUM_SAVE_DIR or ~/.genum>/prefs.json; read on first use, written by Save (and on Application.Quit).
	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> s_values;

		static string FilePath => Path.Combine(Environment.GetEnvironmentVariable("GENUM_SAVE_DIR") is string dir && dir != ""
			? dir : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".genum"), "prefs.json");

		static Dictionary<string, object> Values => s_values ?? (s_values = File.Exists(FilePath)
			? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(FilePath)) : new Dictionary<string, object>());

		public static void SetInt(string key, int value) { Values[key] = (long)value; }
		public static void SetFloat(string key, float value) { Values[key] = (double)value; }
		public static void SetString(string key, string value) { Values[key] = value; }
		public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out object v) && v is long l ? (int)l : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { return Values.TryGetValue(key, out object v) && v is double d ? (float)d : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); }

		public static void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
			File.WriteAllText(FilePath, JsonConvert.SerializeObject(Values, Formatting.Indented));
		}
	}

	// Public fields and [SerializeField] private ones, as the engine serializes them.
	public static class JsonUtility
	{
		class FieldResolver : DefaultContractResolver
		{
			protected override List<MemberInfo> GetSerializableMembers(Type objectType)
			{
				return objectType.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.Where(f => !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField), true))).Cast<MemberInfo>().ToList();
			}

			protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
			{
				JsonProperty p = base.CreateProperty(member, memberSerialization);
				p.Readable = p.Writable = true;
				return p;
			}
		}

		static readonly JsonSerializerSettings s_settings = new JsonSerializerSettings { ContractResolver = new FieldResolver() };

		public static T FromJson<T>(string json) { return JsonConvert.DeserializeObject<T>(json, s_settings); }
	}

	public class AsyncOperation
	{
		readonly int m_frame = Time.s_frame;
		public bool isDone => Time.s_frame > m_frame;
	}

	public static class Application
	{
		// Set by Quit for the host.
		public static bool quitRequested;

		public static void Quit()
		{
			// Only sets the flag, saves the prefs and logs, so the process keeps running, unlike a
			// Unity player, which closes.
			quitRequested = true;
			PlayerPrefs.Save();
			EngineLoop.Log("Application.Quit");
		}
	}

	public static class Debug
	{
		public static void Log(object message) { EngineLoop.Log(message == null ? "Null" : message.ToString()); }
	}

	public static class Handheld
	{
		public static void Vibrate() { EngineLoop.Log("Handheld.Vibrate"); }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1280 by 720 in this stub, whereas Unity reports the current screen or window
		/// size.
		/// </summary>
		public static int width => 1280;
		public static int height => 720;
	}

	public static class QualitySettings
	{
		public static float shadowDistance { get; set; } = 150f;
		public static int qualityLevel { get; private set; }
		public static void SetQualityLevel(int index) { qualityLevel = index; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public sealed class HeaderAttribute : Attribute
	{
		public readonly string header;
		public HeaderAttribute(string header) { this.header = header; }
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public static class SceneManager
	{
		// Raised with the scene's name so the host builds that scene's objects.
		public static event Action<string> sceneLoadRequested;

		internal static void Clear() { sceneLoadRequested = null; }

		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			sceneLoadRequested?.Invoke(sceneName);
			return new AsyncOperation();
		}
	}
}
