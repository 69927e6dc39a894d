// Stand-in for the Unity engine's rendering, audio, particle, light and camera components and assets:
// they keep the values the scripts set; nothing is drawn or played. Camera projects with a plain pinhole.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new shader here, unlike Unity, whose Shader.Find gives null for a
		/// shader it cannot find.
		/// </summary>
		public static Shader Find (string name) { return new Shader { name = name }; }
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public enum TextureFormat { ARGB32, RGB24, RGBA32 }

	public class Texture2D : Texture
	{
		public Texture2D (int width, int height) { this.width = width; this.height = height; }

		public Texture2D (int width, int height, TextureFormat format, bool mipChain) : this (width, height) { }

		/// <summary>
		/// Does nothing, where Unity copies pixels from the active render target into the texture.
		/// </summary>
		public void ReadPixels (Rect source, int destX, int destY) { }

		/// <summary>A blank PNG of the texture's size: rendering is not rebuilt.</summary>
		public byte[] EncodeToPNG () { return Png.Blank (width, height); }
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active { get; set; }

		public RenderTexture (int width, int height, int depth) { this.width = width; this.height = height; }
	}

	public class Sprite : Object
	{
		public Texture2D texture;
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
		public Vector2 mainTextureScale = Vector2.one;
		public Shader shader;
		readonly Dictionary<string, object> properties = new Dictionary<string, object> ();

		public Material (Shader shader) { this.shader = shader; }

		/// <summary>
		/// Copies only color, main texture and shader, and not the values set through SetColor or
		/// SetFloat, unlike Unity's copy constructor, which copies all properties.
		/// </summary>
		public Material (Material source)
		{
			color = source.color;
			mainTexture = source.mainTexture;
			shader = source.shader;
		}

		public void SetColor (string property, Color value) { properties [property] = value; if (property == "_Color") color = value; }
		public Color GetColor (string property) { return properties.TryGetValue (property, out object v) ? (Color)v : color; }
		public void SetFloat (string property, float value) { properties [property] = value; }
		public float GetFloat (string property) { return properties.TryGetValue (property, out object v) ? (float)v : 0f; }
		public void SetTextureOffset (string property, Vector2 offset) { if (property == "_MainTex") mainTextureOffset = offset; }
		public void SetTextureScale (string property, Vector2 scale) { if (property == "_MainTex") mainTextureScale = scale; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material materialValue;
		public Material[] materials = new Material[0];

		public Material material {
			get { return materialValue ?? (materialValue = new Material ((Shader)null)); }
			set { materialValue = value; }
		}

		/// <summary>
		/// The same object as material: in Unity, reading material makes a copy for this renderer
		/// and sharedMaterial is the asset itself, but here both name one object.
		/// </summary>
		public Material sharedMaterial { get { return material; } set { material = value; } }

		/// <summary>
		/// A box at the position, sized by the scale, not the world bounds of the mesh as in Unity.
		/// </summary>
		public Bounds bounds { get { return new Bounds (transform.position, transform.lossyScale); } }
	}

	public class MeshRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		public Vector3[] positions = new Vector3[2];
		public Color startColor = Color.white, endColor = Color.white;
		public float startWidth = 1f, endWidth = 1f;

		public int positionCount { get { return positions.Length; } set { Array.Resize (ref positions, value); } }

		public void SetPosition (int index, Vector3 position) { positions [index] = position; }

		public void SetWidth (float start, float end) { startWidth = start; endWidth = end; }
	}

	public class TrailRenderer : Renderer
	{
		public float time = 5f;
		public float startWidth = 1f, endWidth = 1f;

		public void Clear () { }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector3[] normals = new Vector3[0];
		public int[] triangles = new int[0];

		public int[] GetTriangles (int submesh) { return triangles; }
		public void SetTriangles (int[] t, int submesh) { triangles = t; }
		public void CombineMeshes (CombineInstance[] combine)
		{
			List<Vector3> v = new List<Vector3> ();
			List<int> t = new List<int> ();
			foreach (CombineInstance c in combine) {
				if (c.mesh == null) continue;
				int b = v.Count;
				foreach (Vector3 p in c.mesh.vertices) v.Add (c.transform.MultiplyPoint3x4 (p));
				foreach (int i in c.mesh.triangles) t.Add (b + i);
			}
			vertices = v.ToArray ();
			triangles = t.ToArray ();
		}
		/// <summary>
		/// Always one submesh here, and GetTriangles ignores its index, unlike Unity meshes, which
		/// can hold several.
		/// </summary>
		public int subMeshCount { get { return 1; } }
	}

	public struct CombineInstance
	{
		public Mesh mesh;
		public Matrix4x4 transform;
	}

	public struct Matrix4x4
	{
		internal Vector3 position;
		internal Quaternion rotation;
		internal Vector3 scale;

		public Vector3 MultiplyPoint3x4 (Vector3 p) { return position + rotation * Vector3.Scale (scale, p); }
	}

	public class MeshFilter : Component
	{
		public Mesh mesh = new Mesh ();
		public Mesh sharedMesh { get { return mesh; } set { mesh = value; } }
	}

	public class Light : Behaviour
	{
		public Color color = Color.white;
		public float intensity = 1f;
		public float range = 10f;
	}

	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float depth;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public RenderTexture targetTexture;
		float? aspectValue;

		public float aspect { get { return aspectValue ?? (float)Screen.width / Screen.height; } set { aspectValue = value; } }

		public void Render () { }

		public static Camera main {
			get {
				foreach (GameObject g in GameObject.FindGameObjectsWithTag ("MainCamera")) {
					Camera c = g.GetComponent<Camera> ();
					if (c != null && c.enabled) return c;
				}
				return null;
			}
		}

		float Focal { get { return Screen.height / 2f / (float)Math.Tan (fieldOfView * Mathf.Deg2Rad / 2f); } }

		public Vector3 WorldToScreenPoint (Vector3 p)
		{
			Vector3 l = Quaternion.Inverse (transform.rotation) * (p - transform.position);
			float z = l.z == 0f ? 1e-5f : l.z;
			return new Vector3 (Screen.width / 2f + l.x * Focal / z, Screen.height / 2f + l.y * Focal / z, l.z);
		}

		public Vector3 ScreenToWorldPoint (Vector3 s)
		{
			Vector3 l = new Vector3 ((s.x - Screen.width / 2f) * s.z / Focal, (s.y - Screen.height / 2f) * s.z / Focal, s.z);
			return transform.position + transform.rotation * l;
		}

		public Ray ScreenPointToRay (Vector3 s)
		{
			Vector3 d = new Vector3 (s.x - Screen.width / 2f, s.y - Screen.height / 2f, Focal);
			return new Ray (transform.position, transform.rotation * d);
		}
	}

	public class AudioClip : Object
	{
		public float length = 1f;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		float playEnd = -1f;

		public bool isPlaying {
			get { return playEnd >= 0f && (loop || Time.time < playEnd); }
		}

		public void Play () { playEnd = Time.time + (clip != null ? clip.length : 0f); }

		public void PlayDelayed (float delay) { playEnd = Time.time + delay + (clip != null ? clip.length : 0f); }

		public void Stop () { playEnd = -1f; }

		public void PlayOneShot (AudioClip c) { }

		public void PlayOneShot (AudioClip c, float volumeScale) { }
	}

	public class ParticleSystem : Component
	{
		public struct Particle
		{
			public Vector3 position;
			public Color startColor;
			public float startSize;
		}

		Particle[] particles = new Particle[0];
		bool playing;

		public void SetParticles (Particle[] set, int size) { particles = set.Take (size).ToArray (); }

		public float startSize = 1f, startSpeed = 5f, startLifetime = 5f, emissionRate = 10f;
		public Color startColor = Color.white;
		public bool loop = true;
		public float duration = 5f;

		public bool isPlaying { get { return playing; } }

		public void Play () { playing = true; }

		public void Stop () { playing = false; }

		public void Clear () { }
	}

	public static class RenderSettings
	{
		public static Material skybox { get; set; }
		public static Color ambientLight { get; set; }
	}
}
