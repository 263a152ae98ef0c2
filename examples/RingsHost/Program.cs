// The start program: plays the engine's part. Registers the scenes and prefabs, loads "Start", runs
// the frame loop in real time and takes typed commands on standard input, printing the visible
// screen after each: click NAME[#N], type NAME TEXT, key KEY, slide NAME VALUE, wait SECONDS, quit.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

namespace RingsHost
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			Scenes.Register();
			SceneManager.LoadScene("Start");
			BlockingCollection<string> commands = new BlockingCollection<string>();
			new Thread(() => { string line; while ((line = Console.ReadLine()) != null) commands.Add(line); commands.CompleteAdding(); }) { IsBackground = true }.Start();
			Run(1f);
			Console.WriteLine(Screen());
			foreach (string command in commands.GetConsumingEnumerable())
			{
				if (string.IsNullOrWhiteSpace(command)) continue;
				Console.WriteLine("> " + command);
				if (!Execute(command)) break;
				Console.WriteLine(Screen());
				if (Application.isQuitting) break;
			}
			Console.WriteLine("Quit.");
		}

		/// <summary>Runs frames in real time.</summary>
		public static void Run(float pSeconds)
		{
			Stopwatch clock = Stopwatch.StartNew();
			double last = 0;
			while (clock.Elapsed.TotalSeconds < pSeconds && !Application.isQuitting)
			{
				Thread.Sleep(15);
				double now = clock.Elapsed.TotalSeconds;
				Engine.Frame((float)(now - last));
				last = now;
			}
		}

		/// <summary>Carries out one typed command and lets half a second pass; false on quit.</summary>
		public static bool Execute(string pCommand)
		{
			string[] parts = pCommand.Trim().Split(new[] { ' ' }, 3);
			try
			{
				switch (parts[0])
				{
					case "quit": return false;
					case "click": Engine.Click(Find(parts[1])); break;
					case "type": Find(parts[1]).GetComponent<InputField>().text = parts.Length > 2 ? parts[2] : ""; break;
					case "key": Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), parts[1], true)); break;
					case "slide":
						GameObject target = Find(parts[1]);
						float value = float.Parse(parts[2], CultureInfo.InvariantCulture);
						if (target.GetComponent<Slider>() != null) target.GetComponent<Slider>().value = value;
						else target.GetComponent<HorizontalScrollSnap>().CurrentPage = (int)value;
						break;
					case "wait": Run(float.Parse(parts[1], CultureInfo.InvariantCulture)); return true;
					default: Console.WriteLine("Commands: click NAME[#N], type NAME TEXT, key KEY, slide NAME VALUE, wait SECONDS, quit"); return true;
				}
			}
			catch (Exception e) when (e is NullReferenceException || e is IndexOutOfRangeException || e is ArgumentException || e is FormatException)
			{
				Console.WriteLine("Cannot do that: " + e.Message);
			}
			Run(0.5f);
			return true;
		}

		/// <summary>The active object of that name; NAME#2 is the second of them.</summary>
		public static GameObject Find(string pName)
		{
			string[] parts = pName.Split('#');
			int index = parts.Length > 1 ? int.Parse(parts[1]) - 1 : 0;
			return Engine.Objects.Where(g => g.name == parts[0] && g.activeInHierarchy).ElementAtOrDefault(index);
		}

		/// <summary>Active objects on screen with their texts, inputs, sliders and sprites.</summary>
		public static string Screen()
		{
			StringBuilder screen = new StringBuilder("--- " + SceneManager.GetActiveScene().name + " ---\n");
			foreach (GameObject root in Engine.Objects.Where(g => g.transform.parent == null)) Print(screen, root, 0);
			return screen.ToString();
		}

		private static void Print(StringBuilder pScreen, GameObject pObject, int pDepth)
		{
			if (!pObject.activeInHierarchy || pObject.transform.localPosition.x >= 1000) return;
			pScreen.Append(' ', pDepth * 2).Append(pObject.name);
			Text text = pObject.GetComponent<Text>();
			if (text != null && text.text != "") pScreen.Append(" \"").Append(text.text.Replace("\n", "\\n")).Append('"');
			InputField input = pObject.GetComponent<InputField>();
			if (input != null) pScreen.Append(" [").Append(input.text).Append(']');
			Slider slider = pObject.GetComponent<Slider>();
			if (slider != null) pScreen.Append(" <").Append(slider.value.ToString("0.00", CultureInfo.InvariantCulture)).Append('>');
			HorizontalScrollSnap scroll = pObject.GetComponent<HorizontalScrollSnap>();
			if (scroll != null) pScreen.Append(" <page ").Append(scroll.CurrentPage).Append('>');
			foreach (AudioSource source in pObject.GetComponents<AudioSource>().Where(a => a.isPlaying))
			{
				pScreen.Append(" (playing ").Append(source.clip.name).Append(')');
			}
			Image image = pObject.GetComponent<Image>();
			if (image != null && image.sprite != null) pScreen.Append(" (").Append(image.sprite.name).Append(image.color == Color.gray ? ", grey" : "").Append(')');
			else if (image != null && image.color == Color.gray) pScreen.Append(" (grey)");
			pScreen.Append('\n');
			foreach (Transform child in pObject.transform) Print(pScreen, child.gameObject, pDepth + 1);
		}
	}
}
