// Stand-in for the Unity engine (UnityEngine.dll): the components and assets that Theon's scripts use.
// Art and sound are named blanks: a sprite is a name and a size, a clip a name that is printed when played.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public string sortingLayerName = "Default";
		public int sortingOrder;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Collider2D : Behaviour
	{
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public float aspect = 16f / 9f;

		public static Camera main
		{
			get { return Engine.FindMainCamera(); }
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public void Play()
		{
			PlayOneShot(clip);
		}

		public void PlayOneShot(AudioClip clip)
		{
			if (clip != null && !AudioListener.pause)
				Engine.Print("sound: " + clip.name);
		}
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public class AudioClip : Object
	{
		public AudioClip(string name)
		{
			this.name = name;
		}
	}

	public class Sprite : Object
	{
		public Bounds bounds;
		public Rect textureRect;

		// A blank sprite of the given size in pixels, 100 pixels to a unit.
		public Sprite(string name, float width = 100, float height = 100)
		{
			this.name = name;
			textureRect = new Rect(0, 0, width, height);
			bounds.size = new Vector3(width / 100, height / 100, 0);
		}
	}

	public class TextAsset : Object
	{
		public string text;
	}
}
