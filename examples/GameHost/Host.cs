using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace GameHost
{
	// The engine's side of a run: the boot, the player's commands, and what the player sees, as text lines.
	public static class Host
	{
		public static TextWriter Out = Console.Out;

		// Labels and sprites on screen, with the value last printed; gauges and sliders likewise; UIs on screen.
		static readonly Dictionary<Component, string> s_shown = new Dictionary<Component, string>();
		static readonly Dictionary<Component, float> s_level = new Dictionary<Component, float>();
		static List<UIContainer> s_open = new List<UIContainer>();
		// The home-run replay's camera angle last printed.
		static IngameEffect.HOMERUNEFFECTCAMERA s_angle;
		// Frames stepped since the boot: each line starts with that clock (seconds).
		static int s_frames;

		static Host()
		{
			UILabel.textChanged += label => Show("label", label, label.text);
			UISprite.spriteChanged += sprite => Show("sprite", sprite, sprite.spriteName);
			AudioController.played += name => Print("[sound] " + name);
			EngineLoop.Trace += line => Print("[log] " + line);
		}

		// A clean start: no objects, sounds, singletons or time; the same random numbers every run.
		public static void Reset()
		{
			EngineLoop.Reset();
			AudioController.Reset();
			JPoolManager.ClearPool();
			BaseSingleton<UIManager>.ResetInstance();
			JSingleton<GameManager>.ResetInstance();
			UnityEngine.Random.InitState(1);
			s_shown.Clear();
			s_level.Clear();
			s_open.Clear();
			s_angle = IngameEffect.HOMERUNEFFECTCAMERA.HOMERUNEFFECTCAMERA_NONE;
			s_frames = 0;
		}

		// The main menu, or with test the quick-start scene of GameTestInit.
		public static void Boot(bool test)
		{
			Reset();
			Scenes.Register();
			if (test)
			{
				Scenes.BuildTestScene();
			}
			else
			{
				Scenes.BuildMenu();
				BaseSingleton<UIManager>.GetInstance().Open("MenuUI", true);
			}
			Scan();
			ShowLevels();
		}

		// click NAME [VALUE] (VALUE: where a slider is clicked, 0..1), key KEYCODE, wait SECONDS.
		public static void Run(string command)
		{
			string[] word = command.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (word.Length == 0)
				return;
			Print("> " + command.Trim());
			try
			{
				switch (word[0])
				{
				case "click":
					Click(word[1], word.Length > 2 ? float.Parse(word[2], CultureInfo.InvariantCulture) : (float?)null);
					Step();
					break;
				case "key":
					Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), word[1], true));
					Step();
					break;
				case "wait":
					for (int i = (int)Math.Round(float.Parse(word[1], CultureInfo.InvariantCulture) / 0.02f); i > 0; i--)
						Step();
					break;
				default:
					Print("[host] unknown command");
					break;
				}
			}
			catch (Exception e)
			{
				Print("[host] " + e.GetType().Name + ": " + e.Message);
			}
			ShowLevels();
		}

		static void Click(string name, float? value)
		{
			foreach (UIProgressBar bar in UnityEngine.Object.FindObjectsOfType<UIProgressBar>())
				if (bar.name == name && value.HasValue)
				{
					bar.value = value.Value;
					return;
				}
			foreach (UIButton button in UnityEngine.Object.FindObjectsOfType<UIButton>())
				if (button.name == name && button.enabled)
				{
					EventDelegate.Execute(button.onClick);
					return;
				}
			Print("[host] no " + name + " on screen");
		}

		static void Step()
		{
			s_frames++;
			EngineLoop.Step();
			Scan();
		}

		// UIs opened or closed, and labels and sprites that came on screen since the last look.
		static void Scan()
		{
			var open = new List<UIContainer>(UnityEngine.Object.FindObjectsOfType<UIContainer>());
			foreach (UIContainer ui in s_open)
				if (!open.Contains(ui))
					Print("[UI] " + ui.name + " closed");
			foreach (UIContainer ui in open)
				if (!s_open.Contains(ui))
					Print("[UI] " + ui.name.Replace("(Clone)", "") + " opened");
			s_open = open;
			IngameEffect effect = IngameEffect.GetInstance();
			if (effect != null && effect.GetCameraType() != s_angle)
			{
				s_angle = effect.GetCameraType();
				if (s_angle != IngameEffect.HOMERUNEFFECTCAMERA.HOMERUNEFFECTCAMERA_NONE)
					Print("[camera] " + s_angle.ToString().Replace("HOMERUNEFFECTCAMERA_", "replay ") + " at " + Camera.main.transform.position);
			}
			var visible = new HashSet<Component>();
			foreach (UILabel label in UnityEngine.Object.FindObjectsOfType<UILabel>())
				if (visible.Add(label))
					Show("label", label, label.text);
			foreach (UISprite sprite in UnityEngine.Object.FindObjectsOfType<UISprite>())
				if (visible.Add(sprite))
					Show("sprite", sprite, sprite.spriteName);
			foreach (Component c in new List<Component>(s_shown.Keys))
				if (!visible.Contains(c))
					s_shown.Remove(c);
		}

		static void Show(string kind, Component c, string value)
		{
			value = value ?? "";
			if (!c.gameObject.activeInHierarchy || s_shown.TryGetValue(c, out string last) && last == value)
				return;
			s_shown[c] = value;
			if (value == "")
				return;
			// A UI whose label shows while it opens is told first.
			for (Transform t = c.transform; t != null; t = t.parent)
				if (t.GetComponent<UIContainer>() is UIContainer ui && !s_open.Contains(ui))
				{
					s_open.Add(ui);
					Print("[UI] " + ui.name.Replace("(Clone)", "") + " opened");
				}
			Print("[" + kind + "] " + Name(c, 1) + ": " + value);
		}

		// After each command: sprite fills (gauges; full by default) and slider positions on screen that changed.
		static void ShowLevels()
		{
			var levels = new Dictionary<Component, float>();
			foreach (UIBasicSprite sprite in UnityEngine.Object.FindObjectsOfType<UIBasicSprite>())
				levels[sprite] = sprite.fillAmount;
			foreach (UIProgressBar bar in UnityEngine.Object.FindObjectsOfType<UIProgressBar>())
				levels[bar] = bar.value;
			foreach (var level in levels)
			{
				if (!s_level.TryGetValue(level.Key, out float last))
					last = level.Key is UIBasicSprite ? 1f : float.NaN;
				if (level.Value != last)
					Print((level.Key is UIBasicSprite ? "[gauge] " : "[slider] ") + Name(level.Key, 2) + ": " + level.Value.ToString("0.###", CultureInfo.InvariantCulture));
			}
			s_level.Clear();
			foreach (var level in levels)
				s_level[level.Key] = level.Value;
		}

		// The object's name after that many of its parents' names.
		static string Name(Component c, int parents)
		{
			string name = c.name;
			for (Transform t = c.transform.parent; t != null && parents-- > 0; t = t.parent)
				name = t.name + "/" + name;
			return name;
		}

		static void Print(string line)
		{
			Out.WriteLine((s_frames * 0.02).ToString("0.00", CultureInfo.InvariantCulture).PadLeft(7) + " " + line);
		}
	}
}
