// The scenes, built in code with the objects and field values a scene file would hold. Textures are
// blank and clips silent, each named. Screen places are fractions of the screen (960x640 here).
using System.Linq;
using UnityEngine;

public static class Scenes
{
	public static void Register()
	{
		Engine.scenes["Menu"] = Menu;
		Engine.scenes["MenuLevelSelect"] = MenuLevelSelect;
		for (int n = 1; n <= 9; n++)
		{
			int number = n;
			Engine.scenes["Level" + n] = () => Level(number);
		}
		Engine.scenes["LevelDone"] = LevelDone;
		Engine.scenes["GameOver"] = GameOver;
	}

	static void Menu()
	{
		AudioSource music = Obj("MenuMusic", tag: "MenuMusic").AddComponent<AudioSource>();
		music.clip = Clip("menu");
		music.Play();
		Obj("MainMenuGUI").AddComponent<MainMenuGUI>();
		GUIText tap = Text("Tap to start", 0.5f, 0.3f, "Tap to start");
		Font font = new Font { name = "menu font" };
		tap.material = font.material;
		UITextFader fader = tap.gameObject.AddComponent<UITextFader>();
		fader.fontFace = font;
		fader.loop = true;
		tap.gameObject.AddComponent<UITextAdjuster>().fontSize = 20;
		Image("Logo", 0.5f, 0.7f, 0.5f, 0.4f, Tex("logo", 256, 128)).gameObject.AddComponent<UIScaler>();
		UIAligner aligner = Obj("Title anchor").AddComponent<UIAligner>();
		aligner.alignHorizontally = aligner.alignVertically = true;
	}

	/// <summary>Slots in a 4x2 grid centred at x 192, 384, 576, 768 and y 416, 256; prev, home and next at y 64, x 96, 480, 864.</summary>
	static void MenuLevelSelect()
	{
		LevelSelectorGUI gui = Obj("LevelSelectorGUI").AddComponent<LevelSelectorGUI>();
		gui.levelList = Enumerable.Range(1, 9).Select(n => new LevelSelectorGUI.LevelSelector { levelNumber = n, levelName = "Level" + n, minRequiredScore = (n - 1) * 100 }).ToArray();
		gui.selectors = Enumerable.Range(0, 8).Select(i => {
			float x = 0.2f + i % 4 * 0.2f, y = i < 4 ? 0.65f : 0.4f;
			string slot = "Slot" + (i + 1);
			return new LevelSelectorGUI.SelectorUI {
				bg = Image(slot, x, y, 0.15f, 0.2f, null),
				levelText = Text(slot + " level", x, y + 0.04f),
				scoreText = Text(slot + " score", x, y - 0.04f),
				scoreShadowText = Text(slot + " score shadow", x, y - 0.04f),
				lockIcon = Image(slot + " lock", x, y, 0.05f, 0.075f, Tex("lock"))
			};
		}).ToArray();
		gui.selectorNormalTexture = Tex("selector");
		gui.selectorPressedTexture = Tex("selector pressed");
		gui.prevButton = Image("Prev", 0.1f, 0.1f, 0.08f, 0.12f, null);
		gui.homeButton = Image("Home", 0.5f, 0.1f, 0.08f, 0.12f, null);
		gui.nextButton = Image("Next", 0.9f, 0.1f, 0.08f, 0.12f, null);
		gui.prevButtonNormalTexture = Tex("prev");
		gui.prevButtonPressedTexture = Tex("prev pressed");
		gui.homeButtonNormalTexture = Tex("home");
		gui.homeButtonPressedTexture = Tex("home pressed");
		gui.nextButtonNormalTexture = Tex("next");
		gui.nextButtonPressedTexture = Tex("next pressed");
		gui.clickSFX = Clip("click");
		Text("Subtext", 0.5f, 0.9f, tag: "Subtext").gameObject.AddComponent<Subtext>();
	}

	/// <summary>Buttons centred at y 96: left x 96, right x 240, action x 720, jump x 864. The path runs right from x 0.</summary>
	static void Level(int n)
	{
		LevelState state = Obj("GameController", tag: "GameController").AddComponent<LevelState>();
		state.levelName = "Level" + n;
		state.levelNumber = n;
		state.totalSeconds = state.remainingSeconds = 120;
		state.totalHealth = state.remainingHealth = 3;
		state.nextLevelName = n < 9 ? "Level" + (n + 1) : "Menu";

		GameObject camera = Obj("Main Camera", 0, 0.5f, -10, tag: "MainCamera");
		camera.AddComponent<Camera>().orthographicSize = 16;
		camera.AddComponent<CameraZoom>();
		GameObject mapLight = Obj("Map light", 0, 0.5f, -10, camera.transform);
		mapLight.AddComponent<Light>();
		mapLight.SetActive(false);

		GameObject music = Obj("Music");
		music.AddComponent<AudioSource>();
		InGameMusicController controller = music.AddComponent<InGameMusicController>();
		controller.levelDefault = Clip("level");
		controller.levelEnding = Clip("ending");
		controller.defaultVolume = 0.8f;

		Text("Timer", 0.5f, 0.95f).gameObject.AddComponent<Timer>();
		Text("Subtext", 0.5f, 0.85f, tag: "Subtext").gameObject.AddComponent<Subtext>();
		GUIText keyCount = Text("Key count", 0.1f, 0.9f, "x0");
		GUITexture[] hearts = Enumerable.Range(1, 3).Select(i => Image("heart" + i, 0.7f + i * 0.05f, 0.92f, 0.04f, 0.06f, Tex("heart"))).ToArray();
		GUITexture damage = Image("Damage indicator", 0.5f, 0.5f, 1, 1, Tex("red"));
		Obj("GUIHandler").AddComponent<GUIHandler>();
		Transform buttons = Obj("Buttons", tag: "Buttons").transform;
		GUITexture[] controls = new[] { "Left", "Right", "Action", "Jump" }.Select((name, i) => {
			GUITexture button = Image(name, new[] { 0.1f, 0.25f, 0.75f, 0.9f }[i], 0.15f, 0.1f, 0.15f, Tex(name), buttons);
			button.gameObject.AddComponent<UIScaler>();
			return button;
		}).ToArray();
		Text("Standalone UI", 0.5f, 0.1f, "Arrows move, space jumps", "Standalone UI");

		GameObject player = Box("Player", 0, 0.5f, 1, 1, "Player", false);
		player.AddComponent<Rigidbody>();
		PlayerControl control = player.AddComponent<PlayerControl>();
		control.leftButton = controls[0];
		control.rightButton = controls[1];
		control.actionButton = controls[2];
		control.jumpButton = controls[3];
		control.leftNormalTexture = controls[0].texture;
		control.leftClickedTexture = Tex("Left pressed");
		control.rightNormalTexture = controls[1].texture;
		control.rightClickedTexture = Tex("Right pressed");
		control.upNormalTexture = controls[3].texture;
		control.upClickedTexture = Tex("Jump pressed");
		control.jumpAudio = Clip("jump");
		control.maxSpeed = 6;
		control.jumpSpeed = 9;
		player.AddComponent<PlayerDiffuse>();
		PlayerHealth health = player.AddComponent<PlayerHealth>();
		health.heart1 = hearts[0];
		health.heart2 = hearts[1];
		health.heart3 = hearts[2];
		health.halfTexture = Tex("half heart");
		health.damageIndicator = damage.gameObject;
		player.AddComponent<PlayerLights>().lights = new[] { "Light A", "Light B" }.Select(name => Obj(name, 0, 1.5f, 0, player.transform).AddComponent<Light>()).ToArray();
		player.AddComponent<CameraFollow>();
		Obj("Diffusable", 0.3f, 0.8f, 0, player.transform, "Diffusable");

		Box("Ground", 30, -0.5f, 80, 1, trigger: false);
		Box("Playable Zone", 30, 10, 100, 40, "Playable Zone", depth: 100);
		Item("Key", -4, 0.5f, InventoryItem.ItemType.Key, 0).keyCountText = keyCount;
		Box("Message zone", 3, 2, 2, 4).AddComponent<MessageDisplay>().message = "Light opens what keys cannot.";
		GameObject door = Box("Door", 10, 2, 4, 6, "Tool");
		door.AddComponent<Door>();
		Box("Door panel", 11, 4, 1, 8, trigger: false, parent: door.transform);
		Item("Artifact", 14, 0.5f, InventoryItem.ItemType.Artifact, 100);
		Box("Barrier", 18, 1, 1, 2, "Barrier");
		GameObject valve = Box("Valve", 22, 2, 3, 6, "Tool");
		Obj("Valve base", 22, 0.5f, 0, valve.transform);
		Obj("Valve wheel", 22, 1.2f, 0, valve.transform);
		valve.AddComponent<Valve>().boundObject = Mirror("Mirror A", 26, false);
		Mirror("Mirror B", 34, true);
		GameObject stucked = Box("Stucked item", 40, 3, 2, 4);
		stucked.AddComponent<StuckedItem>();
		Box("Blocker", 40, 3.5f, 1, 1, trigger: false, parent: stucked.transform);
		InventoryItem held = Item("Stucked artifact", 40, 4.5f, InventoryItem.ItemType.Artifact, 100, stucked.transform);
		held.playerCanTake = false;
		held.GetComponent<Collider>().isTrigger = false;
		held.gameObject.AddComponent<Rigidbody>().isKinematic = true;
		Box("Map", 46, 2, 3, 6, "Tool").AddComponent<Map>().maxZoomOut = 5;
		iTweenPath path = Obj("Map path").AddComponent<iTweenPath>();
		path.pathName = "Path";
		path.nodes = new[] { new Vector3(46, 2), new Vector3(46, 3), new Vector3(46, 2) };
		Obj("Rotating object", 50, 9).AddComponent<RotatingObject>().rotateZ = true;
		VerticallyMovingObject lift = Obj("Moving object", 52, 8).AddComponent<VerticallyMovingObject>();
		lift.increment = 1;
		Box("Finish", 58, 2, 2, 4).AddComponent<Finish>();
	}

	/// <summary>Replay, next and back centred at y 96, x 288, 480, 672.</summary>
	static void LevelDone()
	{
		EndLevelGUI end = Obj("EndLevelGUI").AddComponent<EndLevelGUI>();
		end.completedText = Text("Completed", 0.5f, 0.8f);
		end.completedText_shadow = Text("Completed shadow", 0.5f, 0.8f);
		end.artifactsText = Text("Artifacts", 0.5f, 0.5f);
		end.artifactsText_shadow = Text("Artifacts shadow", 0.5f, 0.5f);
		end.scoreText = Text("Score", 0.5f, 0.4f);
		end.scoreText_shadow = Text("Score shadow", 0.5f, 0.4f);
		end.heart1 = Image("heart1", 0.4f, 0.65f, 0.05f, 0.075f, Tex("heart"));
		end.heart2 = Image("heart2", 0.5f, 0.65f, 0.05f, 0.075f, Tex("heart"));
		end.heart3 = Image("heart3", 0.6f, 0.65f, 0.05f, 0.075f, Tex("heart"));
		GameSetup(true);
	}

	static void GameOver()
	{
		Text("Game Over", 0.5f, 0.6f, "Game Over");
		GameSetup(false);
	}

	static void GameSetup(bool withNext)
	{
		GameSetupGUI setup = Obj("GameSetupGUI").AddComponent<GameSetupGUI>();
		setup.replayButton = Image("Replay", 0.3f, 0.15f, 0.1f, 0.15f, null);
		setup.backButton = Image("Back", 0.7f, 0.15f, 0.1f, 0.15f, null);
		if (withNext) setup.nextButton = Image("Next", 0.5f, 0.15f, 0.1f, 0.15f, null);
		setup.replayNormalTexture = Tex("replay");
		setup.replayClickedTexture = Tex("replay pressed");
		setup.nextNormalTexture = Tex("next");
		setup.nextClickedTexture = Tex("next pressed");
		setup.backNormalTexture = Tex("back");
		setup.backClickedTexture = Tex("back pressed");
		setup.clickSFX = Clip("click");
	}

	/// <summary>A Tool trigger with Mirror; children: a face, then an inactive Shine template aimed +x at y 2.5.</summary>
	static GameObject Mirror(string name, float x, bool canDestroyStuckedItem)
	{
		GameObject mirror = Box(name, x, 2, 3, 6, "Tool");
		mirror.AddComponent<Mirror>();
		Obj(name + " face", x, 2.5f, 0, mirror.transform);
		GameObject shine = Box("Shine", x + 0.6f, 2.5f, 0.5f, 0.2f, "Shine", parent: mirror.transform);
		shine.AddComponent<Renderer>();
		shine.AddComponent<MirrorShine>().canDestroyStuckedItem = canDestroyStuckedItem;
		shine.SetActive(false);
		return mirror;
	}

	static InventoryItem Item(string name, float x, float y, InventoryItem.ItemType type, int score, Transform parent = null)
	{
		InventoryItem item = Box(name, x, y, 1, 1, parent: parent).AddComponent<InventoryItem>();
		item.type = type;
		item.itemScore = score;
		item.playerCanTake = true;
		return item;
	}

	static GameObject Obj(string name, float x = 0, float y = 0, float z = 0, Transform parent = null, string tag = "Untagged")
	{
		GameObject o = new GameObject(name) { tag = tag };
		o.transform.SetParent(parent);
		o.transform.position = new Vector3(x, y, z);
		return o;
	}

	static GameObject Box(string name, float x, float y, float width, float height, string tag = "Untagged", bool trigger = true, Transform parent = null, float depth = 1)
	{
		GameObject o = Obj(name, x, y, 0, parent, tag);
		Collider box = o.AddComponent<Collider>();
		box.isTrigger = trigger;
		box.size = new Vector3(width, height, depth);
		return o;
	}

	static GUIText Text(string name, float x, float y, string text = "", string tag = "Untagged")
	{
		GUIText t = Obj(name, x, y, 0, null, tag).AddComponent<GUIText>();
		t.text = text;
		return t;
	}

	static GUITexture Image(string name, float x, float y, float width, float height, Texture2D texture, Transform parent = null)
	{
		GameObject o = Obj(name, x, y, 0, parent);
		o.transform.localScale = new Vector3(width, height, 1);
		GUITexture image = o.AddComponent<GUITexture>();
		image.texture = texture;
		return image;
	}

	static Texture2D Tex(string name, int width = 64, int height = 64) => new Texture2D(width, height) { name = name };
	static AudioClip Clip(string name) => new AudioClip { name = name };
}
