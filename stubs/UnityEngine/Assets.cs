// Stand-in for the Unity engine (UnityEngine): Camera, Collider, BoxCollider, Renderer, Light, LayerMask and the asset types. Written from the project's callers; not Unity's code.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public float depth { get; set; }
		public int cullingMask { get; set; } = -1;
		public RenderTexture targetTexture { get; set; }

		// The enabled camera tagged "MainCamera", else the first enabled camera.
		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (GameObject go in GameObject.s_all)
					if (go.activeInHierarchy)
						foreach (Component c in go.m_components)
							if (c is Camera cam && cam.enabled)
							{
								if (go.tag == "MainCamera")
									return cam;
								// Falling back to an untagged camera is this stub's own behaviour;
								// Unity's Camera.main gives null when no enabled camera is tagged
								// "MainCamera".
								first = first ?? cam;
							}
				return first;
			}
		}

		// Screen pixels per world unit at depth z in front of the camera.
		float PixelsPerUnit(float z)
		{
			return Screen.height / 2f / (orthographic ? orthographicSize : z * (float)Math.Tan(fieldOfView * Math.PI / 360.0));
		}

		// x, y in pixels from the bottom left; z the depth in world units.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float k = PixelsPerUnit(v.z);
			return new Vector3(Screen.width / 2f + v.x * k, Screen.height / 2f + v.y * k, v.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float k = PixelsPerUnit(position.z);
			var v = new Vector3((position.x - Screen.width / 2f) / k, (position.y - Screen.height / 2f) / k, position.z);
			return transform.position + transform.rotation * v;
		}
	}

	public class Collider : Component
	{
		internal static HashSet<(Collider, Collider)> s_touching = new HashSet<(Collider, Collider)>();

		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		internal virtual Vector3 BoxCenter => Vector3.zero;
		internal virtual Vector3 BoxSize => Vector3.zero;

		// After each fixed step: OnTriggerEnter on both objects when a collider newly overlaps a trigger's box.
		internal static void CheckTriggers()
		{
			var all = new List<Collider>();
			foreach (GameObject go in GameObject.s_all)
				if (go.activeInHierarchy)
					foreach (Component c in go.m_components)
						if (c is Collider col && col.enabled)
							all.Add(col);
			var now = new HashSet<(Collider, Collider)>();
			foreach (Collider trigger in all)
				if (trigger.isTrigger)
					foreach (Collider other in all)
					{
						if (other.m_gameObject == trigger.m_gameObject || other.isTrigger && other.m_id < trigger.m_id || !trigger.Overlaps(other))
							continue;
						now.Add((trigger, other));
						if (!s_touching.Contains((trigger, other)))
						{
							// This stub sends only OnTriggerEnter and needs no Rigidbody on either
							// side, whereas Unity also sends OnTriggerStay and OnTriggerExit and
							// raises trigger events only when one of the objects has a Rigidbody.
							Enter(trigger, other);
							Enter(other, trigger);
						}
					}
			s_touching = now;
		}

		static void Enter(Collider self, Collider other)
		{
			foreach (Component c in self.m_gameObject.m_components.ToArray())
				if (c is MonoBehaviour mb && !mb.m_destroyed)
					EngineLoop.Send(mb, "OnTriggerEnter", other);
		}

		// Separating-axis test of the two oriented boxes (size scaled by the transforms).
		bool Overlaps(Collider other)
		{
			Vector3[] a = Axes(transform), b = Axes(other.transform);
			Vector3 ha = Half(transform, BoxSize), hb = Half(other.transform, other.BoxSize);
			Vector3 d = other.transform.TransformPoint(other.BoxCenter) - transform.TransformPoint(BoxCenter);
			var axes = new List<Vector3>(a);
			axes.AddRange(b);
			foreach (Vector3 x in a)
				foreach (Vector3 y in b)
					axes.Add(Vector3.Cross(x, y));
			foreach (Vector3 l in axes)
				if (l.sqrMagnitude > 1e-8f && Math.Abs(Vector3.Dot(d, l)) > Extent(a, ha, l) + Extent(b, hb, l))
					return false;
			return true;
		}

		static Vector3[] Axes(Transform t)
		{
			Quaternion r = t.rotation;
			return new[] { r * Vector3.right, r * Vector3.up, r * Vector3.forward };
		}

		static Vector3 Half(Transform t, Vector3 size)
		{
			Vector3 s = Vector3.Scale(t.lossyScale, size);
			return new Vector3(Math.Abs(s.x) / 2f, Math.Abs(s.y) / 2f, Math.Abs(s.z) / 2f);
		}

		static float Extent(Vector3[] axes, Vector3 half, Vector3 l)
		{
			return Math.Abs(Vector3.Dot(axes[0], l)) * half.x + Math.Abs(Vector3.Dot(axes[1], l)) * half.y + Math.Abs(Vector3.Dot(axes[2], l)) * half.z;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
		internal override Vector3 BoxCenter => center;
		internal override Vector3 BoxSize => size;
	}

	public class Renderer : Component
	{
		bool m_ownMaterial;

		public Material sharedMaterial { get; set; }

		// The renderer's own copy of its material, made on first use.
		public Material material
		{
			get
			{
				if (!m_ownMaterial)
				{
					sharedMaterial = sharedMaterial == null ? new Material() : Instantiate(sharedMaterial);
					m_ownMaterial = true;
				}
				return sharedMaterial;
			}
			set
			{
				sharedMaterial = value;
				m_ownMaterial = true;
			}
		}
	}

	public class TrailRenderer : Renderer
	{
		public Color startColor { get; set; } = Color.white;
	}

	public class Light : Behaviour { }

	public struct LayerMask
	{
		static readonly List<string> s_layers = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

		public int value { get; set; }

		// The built-in layers, then each new name gets the next free layer.
		public static int NameToLayer(string layerName)
		{
			// An unknown name is added as a new layer here, whereas Unity's NameToLayer returns -1
			// for a layer that is not defined.
			if (!s_layers.Contains(layerName))
				s_layers.Add(layerName);
			return s_layers.IndexOf(layerName);
		}

		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
	}

	public class Material : Object
	{
		Dictionary<string, object> m_values = new Dictionary<string, object>();

		internal override void Copied()
		{
			base.Copied();
			m_values = new Dictionary<string, object>(m_values);
		}

		public void SetColor(string name, Color value) { m_values[name] = value; }
		public void SetTexture(string name, Texture value) { m_values[name] = value; }
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture { }

	public class RenderTexture : Texture
	{
		/// <summary>
		/// The depth argument is dropped in this stub; Unity uses it as the bit count of the depth
		/// buffer.
		/// </summary>
		public RenderTexture(int width, int height, int depth)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class AudioClip : Object { }

	public class TextAsset : Object
	{
		readonly byte[] m_bytes = new byte[0];

		internal TextAsset() { }
		internal TextAsset(byte[] bytes) { m_bytes = bytes; }

		public byte[] bytes => m_bytes;
		public string text => Encoding.UTF8.GetString(m_bytes).TrimStart('\uFEFF');
		public override string ToString() { return text; }
	}

	public class AnimationClip : Object { }

	public class RuntimeAnimatorController : Object
	{
		/// <summary>
		/// This array is always empty in this stub, whereas Unity lists the clips the controller
		/// uses.
		/// </summary>
		public AnimationClip[] animationClips { get; } = new AnimationClip[0];
	}

	public class Avatar : Object { }
}
