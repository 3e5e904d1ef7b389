// Stand-in for the game engine's built-in components and assets (UnityEngine): camera, renderers
// and materials, text meshes, legacy GUI text and textures, audio, animator, particles. Art is
// blank: textures and clips are named placeholders.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object { }
	public class AudioClip : Object { }

	public class Material : Object
	{
		public Color color = Color.white;
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Material() { }
		public Material(Material source) { name = source.name; color = source.color; colors = new Dictionary<string, Color>(source.colors); }
		public void SetColor(string property, Color value) { colors[property] = value; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		[SerializeField] Material[] shared = { new Material() };
		bool instanced;
		public Material sharedMaterial { get { return shared[0]; } set { shared = new[] { value }; instanced = false; } }
		/// <summary>The renderer's own copy of its materials, made on first use.</summary>
		public Material[] materials
		{
			get { if (!instanced) { shared = shared.Select(m => new Material(m)).ToArray(); instanced = true; } return (Material[])shared.Clone(); }
			set { shared = (Material[])value.Clone(); instanced = true; }
		}
		public Material material { get { return materials[0]; } set { shared = new[] { value }; instanced = true; } }
	}
	public class MeshRenderer : Renderer { }
	public class ParticleSystemRenderer : Renderer { }

	public class ParticleSystem : Component
	{
		public Color startColor = Color.white;
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class GUIText : Behaviour
	{
		public string text = "";
		public int fontSize;
		public Vector2 pixelOffset;
		public Color color = Color.white;
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
		/// <summary>True when a screen point lies on the texture: its viewport position plus the pixel inset.</summary>
		public bool HitTest(Vector3 screenPosition)
		{
			Vector3 p = transform.position;
			var r = new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
			return enabled && r.Contains(screenPosition);
		}
	}

	public class FlareLayer : Behaviour { }
	public class GUILayer : Behaviour { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float panStereo;
		public void PlayOneShot(AudioClip sound) { Debug.Log("Sound " + (sound ? sound.name : "none")); }
		public void Play() { Debug.Log("Sound " + (clip ? clip.name : "none")); }
	}

	public class Animator : Behaviour
	{
		public void Play(string state) { Debug.Log("Animator " + name + " plays " + state); }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public static Camera main =>
			Engine.Live<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera");
		float Tan => (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
		float Aspect => (float)Screen.width / Screen.height;
		/// <summary>Pixels from the bottom left; z is the depth in front of the camera.</summary>
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float z = Math.Abs(l.z) < 1e-5f ? 1e-5f : l.z;
			return new Vector3((l.x / (z * Tan * Aspect) + 1) / 2 * Screen.width, (l.y / (z * Tan) + 1) / 2 * Screen.height, l.z);
		}
		public Ray ScreenPointToRay(Vector3 s)
		{
			float nx = s.x / Screen.width * 2 - 1, ny = s.y / Screen.height * 2 - 1;
			return new Ray(transform.position, transform.rotation * new Vector3(nx * Tan * Aspect, ny * Tan, 1));
		}
	}
}
