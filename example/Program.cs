// The start: plays Unity's part. Registers the scenes, loads Menu, then plays typed commands, one a line:
// click X Y, touch X Y FRAMES [X2 Y2], wait SECONDS, show.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		Application.persistentDataPath = args.Length > 0 ? args[0] : Directory.GetCurrentDirectory();
		Start();
		string line;
		while ((line = Console.ReadLine()) != null) Command(line);
	}

	public static void Start()
	{
		Screen.width = 960;
		Screen.height = 640;
		Scenes.Register();
		Application.LoadLevel("Menu");
	}

	public static void Command(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float[] n;
		try
		{
			n = words.Skip(1).Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray();
		}
		catch (FormatException)
		{
			n = new float[0];
		}
		switch (words.FirstOrDefault())
		{
			case null:
				return;
			case "click" when n.Length >= 2:
				Input.Set(true, new Vector3(n[0], n[1]));
				Engine.Frame();
				Input.Set(false, new Vector3(n[0], n[1]));
				Engine.Frame();
				break;
			case "touch" when n.Length >= 3:
				int frames = Math.Max(2, (int)n[2]);
				for (int i = 0; i < frames; i++)
				{
					TouchPhase phase = i == 0 ? TouchPhase.Began : i == frames - 1 ? TouchPhase.Ended : TouchPhase.Stationary;
					Touch[] touches = Enumerable.Range(0, n.Length >= 5 ? 2 : 1)
						.Select(t => new Touch { position = new Vector2(n[t == 0 ? 0 : 3], n[t == 0 ? 1 : 4]), phase = phase }).ToArray();
					Input.Set(false, Vector3.zero, touches);
					Engine.Frame();
				}
				break;
			case "wait" when n.Length >= 1:
				for (int i = 0; i < Math.Round(n[0] / Time.deltaTime); i++) Engine.Frame();
				break;
			case "show":
				Show();
				break;
			default:
				Console.WriteLine("Commands: click X Y | touch X Y FRAMES [X2 Y2] | wait SECONDS | show");
				break;
		}
		Input.Set(false, Input.mousePosition);
	}

	/// <summary>The scene, the time, and a line per active object: its name, position and what it shows.</summary>
	static void Show()
	{
		Console.WriteLine($"scene {Engine.scene} at {Engine.time:0.00} s");
		foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy))
		{
			string line = $"  {o.name} {o.transform.position}";
			float w = Math.Min(1, Math.Abs(o.transform.rotation.w));
			if (w < 0.99999f) line += $" turned {2 * Math.Acos(w) * 180 / Math.PI:0.##} deg";
			Vector3 s = o.transform.localScale;
			if ((s.x != 1 || s.y != 1 || s.z != 1) && o.GetComponent<GUITexture>() == null) line += $" scale {s}";
			GUIText text = o.GetComponent<GUIText>();
			if (text != null) line += $" text \"{text.text}\" alpha {text.material.color.a:0.##}" + (text.enabled ? "" : " off");
			GUITexture image = o.GetComponent<GUITexture>();
			if (image != null) line += $" texture {image.texture?.name} rect {image.GetScreenRect()} alpha {image.color.a:0.##} " + (image.enabled ? "on" : "off");
			AudioSource audio = o.GetComponent<AudioSource>();
			if (audio != null) line += $" clip {audio.clip?.name} volume {audio.volume:0.##}" + (audio.isPlaying ? " playing" : "");
			Camera camera = o.GetComponent<Camera>();
			if (camera != null) line += $" size {camera.orthographicSize:0.##}";
			Light light = o.GetComponent<Light>();
			if (light != null) line += $" intensity {light.intensity:0.##}";
			Console.WriteLine(line);
		}
	}
}
