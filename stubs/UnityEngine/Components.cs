// Plain stand-in for the Unity engine (not Unity): camera, light, rendering, GUI and audio components.
// Nothing is drawn or played: they hold what the game sets, for the host's screen to print.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
		public static Camera mainCamera => main;

		/// <summary>Origin: the world point under the screen point on the camera's plane; direction: +z.</summary>
		public Ray ScreenPointToRay(Vector3 p)
		{
			float unit = orthographicSize * 2 / Screen.height;
			Vector3 c = transform.position;
			return new Ray { origin = new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, c.z), direction = new Vector3(0, 0, 1) };
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;
	}

	public class Light : Behaviour
	{
		public float intensity;
	}

	public class Material
	{
		public Color color = new Color(1, 1, 1);
		public Material() { }
		public Material(Material source) => color = source.color;
		public void SetColor(string propertyName, Color value) => color = value;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class Font : Object
	{
		public Material material = new Material();
	}

	public class Texture2D : Object
	{
		public int width, height;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class GUIText : Behaviour
	{
		public string text;
		public int fontSize;
		public Material material = new Material();
	}

	public class GUITexture : Behaviour
	{
		public Texture2D texture;
		public Color color = new Color(1, 1, 1);
		public Rect pixelInset;

		/// <summary>Centred at position times the screen size, sized localScale times the screen size, moved and grown by pixelInset.</summary>
		public Rect GetScreenRect()
		{
			Vector3 p = transform.position, s = transform.localScale;
			float w = s.x * Screen.width, h = s.y * Screen.height;
			return new Rect(p.x * Screen.width - w / 2 + pixelInset.x, p.y * Screen.height - h / 2 + pixelInset.y, w + pixelInset.width, h + pixelInset.height);
		}

		public bool HitTest(Vector3 screenPosition) => GetScreenRect().Contains(screenPosition);
	}

	public class AudioClip : Object
	{
	}

	/// <summary>No sound device: it only records what it was told.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool isPlaying;
		public void Play() => isPlaying = true;
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
	}
}
