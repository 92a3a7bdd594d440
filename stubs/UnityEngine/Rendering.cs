// Stand-in for Unity's cameras, colliders, renderers, meshes, materials, text, GUI, particles and
// audio. Nothing is drawn or played: they hold what the game sets. Picking: Collider.Raycast hits the
// colliders of the object the Host's touch is on (Input.Press/Move), and no other.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		Rect _pixelRect;
		bool rectSet;
		public bool isOrthoGraphic;
		public float depth;
		public float fieldOfView = 60f;
		public float orthographicSize = 5f;

		// The camera of the object tagged "MainCamera", else the first camera of the scene.
		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (GameObject go in EngineLoop.objects)
				{
					Camera c = go.activeSelf && !go.destroyed ? go.camera : null;
					if (c != null && c.enabled && go.tag == "MainCamera")
						return c;
					if (first == null && c != null && c.enabled)
						first = c;
				}
				return first;
			}
		}

		public static Camera mainCamera { get { return main; } }

		// The whole screen until the game sets it.
		public Rect pixelRect
		{
			get { return rectSet ? _pixelRect : new Rect(0f, 0f, Screen.width, Screen.height); }
			set
			{
				_pixelRect = value;
				rectSet = true;
			}
		}

		public int pixelWidth { get { return (int)pixelRect.width; } }
		public int pixelHeight { get { return (int)pixelRect.height; } }

		public Ray ScreenPointToRay(Vector3 position)
		{
			// This ray starts at the screen point and points along +z. Unity's ray is in world
			// space, built from the camera's projection.
			return new Ray(position, new Vector3(0f, 0f, 1f));
		}

		// Orthographic projection onto pixelRect, the camera at its centre.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Rect r = pixelRect;
			Vector3 d = position - transform.position;
			float scale = r.height / (2f * orthographicSize);
			return new Vector3(r.x + r.width / 2f + d.x * scale, r.y + r.height / 2f + d.y * scale, d.z);
		}
	}

	public class Collider : Component
	{
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit { point = ray.origin };
			return Input.touched != null && Input.touched == gameObject;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1f, 1f, 1f);
	}

	public class Renderer : Component
	{
		Material _material;
		public bool enabled = true;
		public Bounds bounds;

		public Material material
		{
			get { return _material ?? (_material = new Material()); }
			set { _material = value; }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh;
	}

	public class Mesh : Object
	{
		public Vector3[] vertices;
		public Vector2[] uv;
		public Color[] colors;
		public int[] triangles;

		/// <summary>
		/// Bounds are left untouched here. Unity recomputes them from the vertices.
		/// </summary>
		public void RecalculateBounds()
		{
		}
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class Shader : Object
	{
		public static Shader Find(string name)
		{
			// Any name gives a shader here. Unity returns null for a shader it cannot find.
			return new Shader { name = name };
		}
	}

	public class Texture : Object
	{
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;

		public void SetColor(string propertyName, Color color)
		{
			if (propertyName == "_Color")
				this.color = color;
		}

		public void SetTextureOffset(string propertyName, Vector2 offset)
		{
		}
	}

	public class Font : Object
	{
		Material _material;

		public Material material { get { return _material ?? (_material = new Material()); } }
	}

	public enum TextAlignment
	{
		Left,
		Center,
		Right
	}

	public enum TextAnchor
	{
		UpperLeft,
		UpperCenter,
		UpperRight,
		MiddleLeft,
		MiddleCenter,
		MiddleRight,
		LowerCenter
	}

	public class TextMesh : Component
	{
		public string text;
		public Font font;
		public float characterSize = 1f;
		public float lineSpacing = 1f;
		public TextAlignment alignment;
		public TextAnchor anchor;
	}

	public class GUIText : Behaviour
	{
		public string text;
		public Font font;
		public Material material;
		public float lineSpacing = 1f;
		public TextAlignment alignment;
		public TextAnchor anchor;

		public Rect GetScreenRect()
		{
			return new Rect();
		}
	}

	public class GUISkin : Object
	{
		public Font font;
	}

	public sealed class GUILayoutOption
	{
	}

	public static class GUI
	{
		public static GUISkin skin { get; set; } = new GUISkin();
	}

	public static class GUILayout
	{
		public static bool Button(string text, params GUILayoutOption[] options)
		{
			return false;
		}

		public static void Label(string text, params GUILayoutOption[] options)
		{
		}

		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options)
		{
			return scrollPosition;
		}

		public static void EndScrollView()
		{
		}

		public static GUILayoutOption Width(float width)
		{
			return new GUILayoutOption();
		}

		public static GUILayoutOption Height(float height)
		{
			return new GUILayoutOption();
		}
	}

	public static class Gizmos
	{
		public static Color color { get; set; }

		public static void DrawLine(Vector3 from, Vector3 to)
		{
		}
	}

	public class ParticleEmitter : Component
	{
		public float maxEnergy = 0.5f;
	}

	public class AudioClip : Object
	{
		public float length = 0.5f;
	}

	// Keeps the play state: playing until the clip's length has passed (or Stop, when looping).
	public class AudioSource : Behaviour
	{
		float endTime;
		bool playing;
		public AudioClip clip;
		public bool loop, mute;
		public float pitch = 1f, volume = 1f;

		public bool isPlaying { get { return playing && (loop || Time.time < endTime); } }

		public void Play()
		{
			playing = true;
			endTime = Time.time + (clip == null ? 0f : clip.length);
		}

		public void PlayOneShot(AudioClip clip)
		{
		}

		public void Stop()
		{
			playing = false;
		}
	}
}
