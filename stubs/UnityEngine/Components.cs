// Stand-in for the Unity engine's built-in components and assets that the game touches:
// colliders (world bounds for the trigger check), renderers and materials, particles, camera,
// text mesh, audio, immediate-mode GUI, sprites, textures, text assets and attributes.
using System;
using System.Linq;

namespace UnityEngine
{
	[AttributeUsage (AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute (string header) { }
	}

	public class Collision { }

	public abstract class Collider : Behaviour
	{
		public bool isTrigger;
		public Vector3 center;

		internal override void attach (GameObject go)
		{
			base.attach (go);
			Engine.colliders.Add (this);
		}

		internal abstract Vector3 halfSize { get; }

		/// <summary>The axis-aligned box round the collider's corners in world space.</summary>
		internal void worldBounds (out Vector3 min, out Vector3 max)
		{
			min = new Vector3 (float.MaxValue, float.MaxValue, float.MaxValue);
			max = -min;
			Vector3 h = halfSize;
			for (int i = 0; i < 8; i++) {
				Vector3 corner = center + new Vector3 ((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z);
				Vector3 w = transform.TransformPoint (corner);
				min = new Vector3 (Math.Min (min.x, w.x), Math.Min (min.y, w.y), Math.Min (min.z, w.z));
				max = new Vector3 (Math.Max (max.x, w.x), Math.Max (max.y, w.y), Math.Max (max.z, w.z));
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		internal override Vector3 halfSize => size * 0.5f;
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		/// <summary>
		/// The sphere is treated as its bounding cube, so two spheres near each other on a diagonal
		/// can touch here but not in Unity.
		/// </summary>
		internal override Vector3 halfSize => new Vector3 (radius, radius, radius);
	}

	/// <summary>The mesh is stood in for by its bounding box.</summary>
	public class MeshCollider : Collider
	{
		public Vector3 size = Vector3.one;
		internal override Vector3 halfSize => size * 0.5f;
	}

	public class Texture : Object { }

	public class Texture2D : Texture { }

	public class Sprite : Object { }

	public class TextAsset : Object
	{
		public TextAsset (string text) { this.text = text; }
		public string text { get; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureScale = new Vector2 (1, 1);

		public Material () { name = "Material"; }

		public Material (Material source)
		{
			name = source.name;
			color = source.color;
			mainTexture = source.mainTexture;
			mainTextureScale = source.mainTextureScale;
		}
	}

	public class Renderer : Behaviour
	{
		public Material[] sharedMaterials = { new Material () };
		[NonSerialized] bool[] instanced = new bool[8];

		public Material sharedMaterial { get => sharedMaterials[0]; set => sharedMaterials[0] = value; }

		/// <summary>As in Unity, the first use gives this renderer its own copy of the material.</summary>
		public Material material {
			get => materials[0];
			set { sharedMaterials[0] = value; instanced[0] = true; }
		}

		public Material[] materials {
			get {
				for (int i = 0; i < sharedMaterials.Length; i++) {
					if (!instanced[i]) {
						sharedMaterials[i] = new Material (sharedMaterials[i]);
						instanced[i] = true;
					}
				}
				return sharedMaterials.ToArray ();
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		/// <summary>
		/// Play only raises the flag and emits nothing. The flag never drops back on its own, while
		/// Unity's isPlaying turns false when a non-looping system finishes.
		/// </summary>
		public void Play () { isPlaying = true; }
	}

	public class Camera : Behaviour
	{
		public Color backgroundColor;
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;
		public float volume = 1f;

		public void PlayOneShot (AudioClip clip, float volumeScale = 1f)
		{
			// Volume and volumeScale change nothing here. A muted source or a missing clip prints
			// nothing, and each play prints the clip's name.
			if (!mute && clip) {
				Engine.Print ("SOUND: " + clip.name);
			}
		}

		public void Play () { PlayOneShot (clip); }
	}

	public enum TextAnchor
	{
		UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight
	}

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public TextAnchor alignment;
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState ();
	}

	/// <summary>Labels drawn this frame are kept in Engine.GuiLabels for the host to show.</summary>
	public static class GUI
	{
		public static void Label (Rect position, string text) { Engine.GuiLabels.Add (text); }
		public static void Label (Rect position, string text, GUIStyle style) { Engine.GuiLabels.Add (text); }
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public Color color = Color.black;
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
	}
}
