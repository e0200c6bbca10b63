using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>Loads one of example/'s scenes afresh, with an empty save folder, and drives it with its commands.</summary>
static class Play
{
	public static readonly string SaveFile = Path.Combine(Path.GetTempPath(), "game-tests", "saved.dat");

	public static void Scene(string name)
	{
		Engine.Reset();
		Directory.CreateDirectory(Path.GetDirectoryName(SaveFile));
		File.Delete(SaveFile);
		Application.persistentDataPath = Path.GetDirectoryName(SaveFile);
		ForgetSavedData();
		Screen.width = 960;
		Screen.height = 640;
		Scenes.Register();
		Application.LoadLevel(name);
	}

	/// <summary>The next PermanentData.GetInstance() reads the file again.</summary>
	public static void ForgetSavedData()
	{
		typeof(PermanentData).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
	}

	public static void Do(params string[] commands)
	{
		foreach (string command in commands) Program.Command(command);
	}

	public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name);
	public static string Text(string name) => Find(name).GetComponent<GUIText>().text;
	public static bool Shown(string name) => Find(name).GetComponent<GUITexture>().enabled;
	public static LevelState State => GameObject.FindGameObjectWithTag("GameController").GetComponent<LevelState>();
	public static Transform Player => GameObject.FindGameObjectWithTag("Player").transform;

	/// <summary>Puts the player on the ground at x and lets a few frames run.</summary>
	public static void At(float x)
	{
		Player.position = new Vector3(x, 0.5f);
		Do("wait 0.1");
	}
}
