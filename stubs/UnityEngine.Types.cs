// Stand-in for the Unity engine's value types and built-in components (namespace UnityEngine):
// vectors, rotations about z, colours, maths, curves, 2D bodies and joints, sound sources that
// only keep their state, sprites as blank placeholders, and an orthographic camera on an 800 x 600
// screen. Only the members that the game's scripts and the example call.
using System;

namespace UnityEngine
{
	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public static Vector2 one { get { return new Vector2(1, 1); } }
		public float sqrMagnitude { get { return x * x + y * y; } }

		public static Vector2 operator *(Vector2 v, float d) { return new Vector2(v.x * d, v.y * d); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z = 0) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 v, float d) { return new Vector3(v.x * d, v.y * d, v.z * d); }
	}

	/// <summary>A rotation kept as its Euler angles, each in 0 to 360; enough for a 2D game.</summary>
	public struct Quaternion {
		private Vector3 angles;

		public static Quaternion identity { get { return new Quaternion(); } }

		public Vector3 eulerAngles {
			get { return angles; }
			set { angles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
		}

		public static Quaternion Euler(Vector3 euler) {
			return new Quaternion { eulerAngles = euler };
		}

		static float Wrap(float degrees) {
			return (degrees % 360f + 360f) % 360f;
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1f) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public static class Mathf {
		public const float Deg2Rad = (float)(Math.PI / 180.0);

		/// <summary>t is clamped to 0..1.</summary>
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Math.Clamp(t, 0f, 1f); }
		public static float Min(float a, float b) { return Math.Min(a, b); }
		public static float Max(float a, float b) { return Math.Max(a, b); }
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
	}

	public static class Random {
		static readonly System.Random random = new System.Random();

		/// <summary>From min up to, not including, max.</summary>
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public struct Keyframe {
		public float time, value;

		public Keyframe(float time, float value) {
			this.time = time;
			this.value = value;
		}
	}

	public class AnimationCurve {
		public Keyframe[] keys;

		public AnimationCurve(params Keyframe[] keys) {
			this.keys = keys;
		}

		/// <summary>Linear between its keys, and flat before the first and after the last.</summary>
		public float Evaluate(float time) {
			if (time <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++) {
				if (time <= keys[i].time) {
					Keyframe a = keys[i - 1], b = keys[i];
					return Mathf.Lerp(a.value, b.value, (time - a.time) / (b.time - a.time));
				}
			}
			return keys[keys.Length - 1].value;
		}
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float angularVelocity;
		public Vector2 centerOfMass;
	}

	public struct JointMotor2D {
		public float motorSpeed, maxMotorTorque;
	}

	public class WheelJoint2D : Behaviour {
		public JointMotor2D motor;
		public bool useMotor;
	}

	public class AudioSource : Behaviour {
		public float pitch = 1f;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public static class AudioListener {
		public static float volume = 1f;
	}

	/// <summary>A blank placeholder image.</summary>
	public class Sprite : Object {
	}

	public static class Screen {
		public static int width { get { return 800; } }
		public static int height { get { return 600; } }
	}

	public class Camera : Behaviour {
		public float orthographicSize = 5f;

		/// <summary>The active camera tagged MainCamera.</summary>
		public static Camera main {
			get {
				GameObject go = GameObject.FindWithTag("MainCamera");
				return go == null ? null : go.GetComponent<Camera>();
			}
		}

		/// <summary>The camera fills the screen.</summary>
		public float pixelWidth { get { return Screen.width; } }
		public float pixelHeight { get { return Screen.height; } }

		/// <summary>Orthographic: the camera's view of 2 x orthographicSize in height fills the screen.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position) {
			float halfHeight = orthographicSize, halfWidth = halfHeight * Screen.width / Screen.height;
			Vector3 d = position - transform.position;
			return new Vector3((d.x / halfWidth + 1f) / 2f * Screen.width, (d.y / halfHeight + 1f) / 2f * Screen.height, d.z);
		}
	}
}
