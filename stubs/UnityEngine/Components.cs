// Stand-in for Unity's drawing and sound components, written for this project: not Unity's code.
// Nothing is drawn or heard: they keep their values, and what a player would hear is printed.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
	public class Material
	{
		public Color color = Color.white;
		readonly Dictionary<string, Vector2> m_Scale = new Dictionary<string, Vector2>(), m_Offset = new Dictionary<string, Vector2>();
		public void SetTextureScale(string name, Vector2 value) => m_Scale[name] = value;
		public void SetTextureOffset(string name, Vector2 value) => m_Offset[name] = value;
		public Vector2 GetTextureScale(string name) => m_Scale.TryGetValue(name, out Vector2 v) ? v : new Vector2(1, 1);
		public Vector2 GetTextureOffset(string name) => m_Offset.TryGetValue(name, out Vector2 v) ? v : Vector2.zero;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class Mesh
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
	}

	public class MeshFilter : Component
	{
		public Mesh mesh = new Mesh();
	}

	public class Light : Behaviour
	{
		public float intensity = 1f;
	}

	public class Texture { }

	public class Texture2D : Texture
	{
		readonly Color[] m_Pixels;
		readonly int m_Width;
		public Texture2D(int width, int height) { m_Width = width; m_Pixels = new Color[width * height]; }
		public void SetPixel(int x, int y, Color color) => m_Pixels[y * m_Width + x] = color;
		public void Apply() { }
	}

	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0, 0, 1, 1);
		public float orthographicSize = 5f;

		/// <summary>The first active camera tagged MainCamera.</summary>
		public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

		/// <summary>A plain orthographic view down the z axis: world x and y to pixels around the screen centre.</summary>
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			float pixels = Screen.height / (2f * orthographicSize);
			Vector3 d = p - transform.position;
			return new Vector3(Screen.width / 2f + d.x * pixels, Screen.height / 2f + d.y * pixels, d.z);
		}
	}

	public static class GUI
	{
		public static int depth;
		public static Color color = Color.white;
		/// <summary>Draws nothing: there is no screen here.</summary>
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) { }
	}

	/// <summary>Keeps whether it plays; there are no particles to clear or simulate.</summary>
	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
		public void Clear() { }
		public void Simulate(float t, bool withChildren, bool restart) { }
	}

	public class ParticleEmitter : Component
	{
		public float minSize, maxSize;
		public Vector3 worldVelocity, localVelocity, rndVelocity;
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public bool isPlaying { get; private set; }

		/// <summary>Prints "music CLIP" as the clip starts.</summary>
		public void Play()
		{
			isPlaying = clip != null;
			if (isPlaying)
				Engine.Print("music " + clip.name);
		}

		public void Stop() => isPlaying = false;
		public void Pause() => isPlaying = false;

		/// <summary>Prints "sound CLIP VOLUME".</summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) =>
			Engine.Print(string.Format(CultureInfo.InvariantCulture, "sound {0} {1:0.##}", clip.name, volume));
	}
}
