// Stand-in for Unity's built-in components and assets (renderer, audio, animation, 2D physics parts): nothing is drawn, played or simulated.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public int sortingOrder;
		public Material material = new Material();
	}

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class Texture : Object
	{
		public int anisoLevel;
	}

	// Blank: there is no renderer to read pixels from.
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) { }
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	// There is no sound device: Play prints the clip's name.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			Debug.Log("Playing " + (clip == null ? "nothing" : clip.name));
		}

		public void Stop() { isPlaying = false; }
	}

	public class Animation : Behaviour
	{
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Collider2D : Behaviour { }

	public class Collision2D
	{
		public Collider2D collider;

		public Collision2D(Collider2D collider) { this.collider = collider; }
	}

	public class HingeJoint2D : Behaviour
	{
		public Vector2 connectedAnchor;
	}
}
