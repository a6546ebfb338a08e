// Stand-in for the Unity engine's value types and small static classes (Vector3, Color, Bounds, Mathf,
// Random, Debug, Input, Screen, Time, WaitForSeconds, WaitForEndOfFrame, Rect, RequireComponent). Not Unity.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float f) {
			return new Vector3(a.x * f, a.y * f, a.z * f);
		}

		public override string ToString () {
			return string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00}, {2:0.00})", x, y, z);
		}
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public struct Quaternion {
		public static readonly Quaternion identity = new Quaternion();
	}

	public struct Bounds {
		public Vector3 center, size;

		public Bounds (Vector3 center, Vector3 size) {
			this.center = center;
			this.size = size;
		}

		public Vector3 min { get { return center - size * 0.5f; } }
		public Vector3 max { get { return center + size * 0.5f; } }

		public bool Intersects (Bounds other) {
			return min.x <= other.max.x && max.x >= other.min.x && min.y <= other.max.y && max.y >= other.min.y && min.z <= other.max.z && max.z >= other.min.z;
		}
	}

	public static class Mathf {
		public static float Clamp (float value, float min, float max) {
			return Math.Min(Math.Max(value, min), max);
		}
	}

	public static class Random {
		static readonly System.Random source = new System.Random();

		/// <summary>
		/// The upper bound is excluded.
		/// </summary>
		public static int Range (int min, int max) {
			return source.Next(min, max);
		}
	}

	/// <summary>
	/// Unity's log, on standard output; errors are also kept for tests.
	/// </summary>
	public static class Debug {
		public static readonly List<string> errors = new List<string>();

		public static void Log (object message) {
			Console.WriteLine(message);
		}

		public static void LogError (object message) {
			errors.Add(message.ToString());
			Console.WriteLine("Error: " + message);
		}

		public static void LogException (Exception exception) {
			LogError(exception);
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch {
		public TouchPhase phase;
	}

	/// <summary>
	/// The mouse as PlayerLoop sets it; there is no touch screen.
	/// </summary>
	public static class Input {
		public static Vector3 mousePosition { get { return PlayerLoop.pointer; } }
		public static int touchCount { get { return 0; } }

		public static Touch GetTouch (int index) {
			return new Touch();
		}

		public static bool GetMouseButtonDown (int button) {
			return button == 0 && PlayerLoop.pressedThisFrame;
		}
	}

	public static class Screen {
		public static int width { get { return 1024; } }
		public static int height { get { return 768; } }
	}

	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get { return PlayerLoop.frameTime; } }
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public class WaitForEndOfFrame {
	}

	/// <summary>
	/// A part of the screen; the screen is blank, so nothing reads it.
	/// </summary>
	public struct Rect {
		public Rect (float x, float y, float width, float height) {
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute {
		internal readonly Type type;

		public RequireComponent (Type requiredComponent) {
			type = requiredComponent;
		}
	}
}
