// Stand-in for the Unity engine: the built-in components and assets the scripts use (Renderer,
// TrailRenderer, Camera, Collider, MeshCollider, Animation, AudioSource, ParticleSystem, Material,
// Texture, Texture2D, Mesh). Nothing is drawn, played or simulated: they hold their state.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		public Texture mainTexture;

		public Color color = Color.white;

		public Material()
		{
		}

		public Material(Material source)
		{
			m_Name = source.m_Name;
			mainTexture = source.mainTexture;
			color = source.color;
		}
	}

	public class Texture : Object
	{
		internal int m_Width, m_Height;

		public TextureWrapMode wrapMode;

		protected Texture()
		{
		}

		public int width
		{
			get { return m_Width; }
		}

		public int height
		{
			get { return m_Height; }
		}
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			m_Width = width;
			m_Height = height;
		}

		public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height)
		{
		}

		// Takes a PNG's size from its header (no pixels are kept); false for anything else.
		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length < 24 || data[0] != 0x89 || data[1] != (byte)'P' || data[2] != (byte)'N' || data[3] != (byte)'G')
				return false;
			m_Width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
			m_Height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
			return true;
		}
	}

	public class Mesh : Object
	{
	}

	public class Renderer : Component
	{
		public bool enabled = true;

		public Material sharedMaterial;

		// Set once `material` has given this renderer its own copy (a clone makes its own again).
		[System.NonSerialized] bool ownMaterial;

		// The renderer's own material: read the first time, it is a copy of the shared one, so a
		// change stays on this renderer.
		public Material material
		{
			get
			{
				if (!ownMaterial)
				{
					Material copy = sharedMaterial != null ? new Material(sharedMaterial) : new Material();
					copy.name = copy.name + " (Instance)";
					sharedMaterial = copy;
					ownMaterial = true;
				}
				return sharedMaterial;
			}
			set
			{
				sharedMaterial = value;
				ownMaterial = true;
			}
		}
	}

	public class TrailRenderer : Renderer
	{
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class MeshCollider : Collider
	{
	}

	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0f, 0f, 1f, 1f);

		// Nothing is drawn, so there is no projection: the point comes back as it is.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			return position;
		}
	}

	public class AnimationClip : Object
	{
	}

	public class AnimationState
	{
		public string name;

		public AnimationClip clip;

		public float speed = 1f;

		// Playing.
		public bool enabled;
	}

	// Clips are added by the host (AddClip); playing one marks its state playing (the others
	// stop) and it plays until stopped: there is no clip length here.
	public class Animation : Behaviour, IEnumerable
	{
		public AnimationClip clip;

		List<AnimationState> states = new List<AnimationState>();

		public void AddClip(AnimationClip clip, string newName)
		{
			states.Add(new AnimationState { name = newName, clip = clip });
			if (this.clip == null)
				this.clip = clip;
		}

		public AnimationState this[string name]
		{
			get { return states.Find(s => s.name == name); }
		}

		public bool isPlaying
		{
			get { return states.Exists(s => s.enabled); }
		}

		public bool IsPlaying(string name)
		{
			AnimationState state = this[name];
			return state != null && state.enabled;
		}

		public bool Play()
		{
			AnimationState state = states.Find(s => s.clip == clip);
			return state != null && Play(state.name);
		}

		public bool Play(string animation)
		{
			AnimationState state = this[animation];
			if (state == null)
			{
				Debug.LogError("The animation state " + animation + " could not be played because it couldn't be found!");
				return false;
			}
			foreach (AnimationState other in states)
				other.enabled = false;
			state.enabled = true;
			return true;
		}

		public void Stop()
		{
			foreach (AnimationState state in states)
				state.enabled = false;
		}

		public void Stop(string name)
		{
			AnimationState state = this[name];
			if (state != null)
				state.enabled = false;
		}

		public IEnumerator GetEnumerator()
		{
			return states.ToArray().GetEnumerator();
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public bool mute;

		public bool loop;

		public float volume = 1f;

		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}

		public void PlayOneShot(AudioClip clip)
		{
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; } = true;

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop(bool withChildren = true)
		{
			isPlaying = false;
		}
	}
}
