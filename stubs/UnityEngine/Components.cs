/*
 * Part of a plain stand-in for the Unity engine (stubs/UnityEngine), written for this project; not
 * Unity's code. The built-in components and assets the scripts use. Nothing is drawn or heard:
 * renderers, materials, particle systems, audio sources and GUI textures keep their state; an
 * Animation plays the clips the host adds, each for its length; a Camera projects with its field
 * of view.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		/// <summary>
		/// This stub returns a new Shader for any name, unlike Unity, which returns null for a
		/// shader it does not have.
		/// </summary>
		public static Shader Find(string name)
		{
			return new Shader { name = name };
		}
	}

	public class Texture : Object { }

	public class Mesh : Object { }

	public class Material : Object
	{
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		readonly Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();
		public Shader shader;

		public Material(Shader shader)
		{
			this.shader = shader;
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

		public Color GetColor(string property)
		{
			Color c;
			return colors.TryGetValue(property, out c) ? c : Color.white;
		}

		public void SetColor(string property, Color c) { colors[property] = c; }
		public void SetFloat(string property, float value) { floats[property] = value; }
		public Vector2 GetTextureOffset(string property) { Vector2 v; return offsets.TryGetValue(property, out v) ? v : Vector2.zero; }
		public void SetTextureOffset(string property, Vector2 offset) { offsets[property] = offset; }
		public void SetTextureScale(string property, Vector2 scale) { scales[property] = scale; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
		/// <summary>
		/// This stub's sharedMaterial is the same object as material. In Unity, reading material
		/// makes a copy for that renderer, so after that read the two refer to different materials.
		/// </summary>
		public Material sharedMaterial { get { return material; } }
	}

	public class MeshRenderer : Renderer { }

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class GUIElement : Behaviour { }

	public class GUITexture : GUIElement
	{
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	}

	public class ParticleSystem : Component
	{
		public Color startColor = Color.white;
		[SerializeField] bool playing;
		public bool isPlaying { get { return playing; } }

		public void Play() { playing = true; }
		public void Stop() { playing = false; }
		/// <summary>
		/// Pause is empty in this stub and isPlaying stays true, unlike Unity, where Pause halts
		/// the particle system.
		/// </summary>
		public void Pause() { }
	}

	public class AudioSource : Behaviour
	{
		public float pitch = 1;
		public float volume = 1;
		public bool isPlaying { get; private set; }

		/// <summary>
		/// This stub ignores the delay. isPlaying stays true until Stop, unlike Unity, where a
		/// source playing a clip that does not loop stops by itself when the clip ends.
		/// </summary>
		public void PlayDelayed(float delay) { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public enum WrapMode { Once = 1, Loop = 2 }

	public class AnimationClip : Object
	{
		public float length = 1;
		public WrapMode wrapMode;
	}

	[Serializable]
	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float speed = 1;
		public float time;
		public bool enabled;
		public WrapMode wrapMode;
		public float length { get { return clip.length; } }
	}

	public class Animation : Behaviour
	{
		[SerializeField] List<AnimationState> states = new List<AnimationState>();
		public AnimationClip clip;

		/// <summary>The host's part: a clip the animation can play; its length says how long.</summary>
		public void AddClip(AnimationClip clip, string newName)
		{
			states.RemoveAll(s => s.name == newName);
			states.Add(new AnimationState { name = newName, clip = clip, wrapMode = clip.wrapMode });
			if (this.clip == null) this.clip = clip;
		}

		public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }

		public bool isPlaying { get { return states.Exists(s => s.enabled); } }

		public bool IsPlaying(string name)
		{
			AnimationState s = this[name];
			return s != null && s.enabled;
		}

		public bool Play()
		{
			AnimationState s = states.Find(x => x.clip == clip);
			return s != null && Play(s.name);
		}

		/// <summary>Stops the others; a clip already playing goes on without rewinding.</summary>
		public bool Play(string name)
		{
			AnimationState s = this[name];
			if (s == null) return false;
			foreach (AnimationState other in states) if (other != s) other.enabled = false;
			if (!s.enabled)
			{
				s.enabled = true;
				s.time = 0;
			}
			return true;
		}

		public void Stop()
		{
			foreach (AnimationState s in states) s.enabled = false;
		}

		internal void advance(float dt)
		{
			if (!enabled) return;
			foreach (AnimationState s in states)
			{
				if (!s.enabled) continue;
				s.time += dt * s.speed;
				if (s.time >= s.length && s.wrapMode != WrapMode.Loop) s.enabled = false;
			}
		}
	}

	public class Camera : Behaviour
	{
		public float fov = 60;
		public Color backgroundColor = Color.black;
		public Rect rect = new Rect(0, 0, 1, 1);
		public float orthographicSize = 5;

		public static Camera main
		{
			get
			{
				foreach (Camera c in Host.all<Camera>()) if (c.enabled && c.tag == "MainCamera") return c;
				return null;
			}
		}

		public static Camera mainCamera { get { return main; } }

		float halfHeight { get { return Mathf.Tan(fov * 0.5f * Mathf.Deg2Rad); } }
		float aspect { get { return (float)Screen.width / Screen.height; } }

		public Vector3 WorldToScreenPoint(Vector3 world)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (world - transform.position);
			float z = local.z == 0 ? 1e-6f : local.z;
			float x = local.x / (z * halfHeight * aspect);
			float y = local.y / (z * halfHeight);
			return new Vector3((x * 0.5f + 0.5f) * Screen.width, (y * 0.5f + 0.5f) * Screen.height, local.z);
		}

		public Ray ScreenPointToRay(Vector3 screen)
		{
			float x = (screen.x / Screen.width - 0.5f) * 2 * halfHeight * aspect;
			float y = (screen.y / Screen.height - 0.5f) * 2 * halfHeight;
			return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1));
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true;
		public bool isKinematic;
	}

	public class Collider : Component
	{
		public bool isTrigger;

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody r = t.GetComponent<Rigidbody>();
					if (r != null) return r;
				}
				return null;
			}
		}

		internal virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			return Physics.raycastBox(this, ray, distance, out hitInfo);
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		/// <summary>
		/// This stub leaves out rotation: the box is sized by lossyScale and its centre is moved by
		/// the scaled offset only. Unity's world bounds enclose the rotated box.
		/// </summary>
		internal override Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				Vector3 extent = new Vector3(Mathf.Abs(s.x * size.x), Mathf.Abs(s.y * size.y), Mathf.Abs(s.z * size.z));
				return new Bounds(transform.position + Vector3.Scale(s, center), extent);
			}
		}
	}

	public struct Bounds
	{
		public Vector3 center;
		public Vector3 size;

		public Bounds(Vector3 center, Vector3 size)
		{
			this.center = center;
			this.size = size;
		}

		public Vector3 min { get { return center - size * 0.5f; } }
		public Vector3 max { get { return center + size * 0.5f; } }

		public bool Intersects(Bounds b)
		{
			Vector3 a0 = min, a1 = max, b0 = b.min, b1 = b.max;
			return a0.x <= b1.x && a1.x >= b0.x && a0.y <= b1.y && a1.y >= b0.y && a0.z <= b1.z && a1.z >= b0.z;
		}

		public bool Contains(Vector3 p)
		{
			Vector3 a0 = min, a1 = max;
			return p.x > a0.x && p.x < a1.x && p.y > a0.y && p.y < a1.y && p.z > a0.z && p.z < a1.z;
		}
	}
}
