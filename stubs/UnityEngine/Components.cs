// Stands in for the Unity engine's physics, animation, rendering, audio and inspector types: plain data, no device.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	// A sphere
	public class Collider : Component
	{
		public float radius = 0.5f;
	}

	public struct ContactPoint
	{
		public Vector3 normal;
	}

	public class Collision
	{
		public Collider collider;
		public ContactPoint[] contacts;
		// The other's velocity relative to this one, from before the contact
		public Vector3 relativeVelocity;

		public Collision(Collider other, Vector3 normal, Vector3 relativeVelocity)
		{
			collider = other;
			contacts = new[] { new ContactPoint { normal = normal } };
			this.relativeVelocity = relativeVelocity;
		}
	}

	public class Animator : Component
	{
		public List<string> trueBools = new List<string>();
		public List<string> triggers = new List<string>();

		public void SetBool(string name, bool value)
		{
			trueBools.Remove(name);
			if (value)
				trueBools.Add(name);
		}

		public bool GetBool(string name) => trueBools.Contains(name);

		public void SetTrigger(string name) => triggers.Add(name);
	}

	public struct Keyframe
	{
		public float time;
		public float value;

		public Keyframe(float time, float value)
		{
			this.time = time;
			this.value = value;
		}
	}

	public class AnimationCurve
	{
		public Keyframe[] keys;

		public AnimationCurve(params Keyframe[] keys)
		{
			this.keys = keys;
		}

		/// <summary>
		/// Unity shapes a curve between keys by each key's tangents, which this stub ignores, so
		/// its values match Unity only where the curve runs straight between keys.
		/// </summary>
		public float Evaluate(float time)
		{
			var (a, b, t) = Between(Array.ConvertAll(keys, k => k.time), time);
			return keys[a].value + (keys[b].value - keys[a].value) * t;
		}

		// The keys around a time and the fraction between them: linear between keys, held at the ends
		internal static (int, int, float) Between(float[] times, float time)
		{
			int next = Array.FindIndex(times, t => t > time);
			if (next <= 0)
			{
				int end = next == 0 ? 0 : times.Length - 1;
				return (end, end, 0.0f);
			}
			return (next - 1, next, (time - times[next - 1]) / (times[next] - times[next - 1]));
		}
	}

	public class TrailRenderer : Component
	{
		public float time = 5.0f;
		public float startWidth = 1.0f;
	}

	// There is no audio device: Play only counts
	public class AudioSource : Component
	{
		public int playCount;

		public void Play() => playCount++;
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a = 1.0f)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public override string ToString() => string.Format(System.Globalization.CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
	}

	public struct GradientColorKey
	{
		public Color color;
		public float time;

		public GradientColorKey(Color color, float time)
		{
			this.color = color;
			this.time = time;
		}
	}

	public class Gradient
	{
		public GradientColorKey[] colorKeys;

		public Color Evaluate(float time)
		{
			var (a, b, t) = AnimationCurve.Between(Array.ConvertAll(colorKeys, k => k.time), time);
			Color from = colorKeys[a].color, to = colorKeys[b].color;
			return new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
		}
	}

	// A value, so that each copied renderer keeps a material of its own
	public struct Material
	{
		public Color color;
	}

	public class Renderer : Component
	{
		public Material material;
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute
	{
		/// <summary>
		/// The header text is dropped here, while Unity keeps it in the attribute's header field
		/// for the Inspector to show.
		/// </summary>
		public HeaderAttribute(string header)
		{
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class RangeAttribute : Attribute
	{
		/// <summary>
		/// Min and max are dropped here, while Unity stores them in the attribute's min and max
		/// fields for the Inspector's slider.
		/// </summary>
		public RangeAttribute(float min, float max)
		{
		}
	}
}
