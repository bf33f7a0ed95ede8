// Stand-in for the Unity engine (UnityEngine): vectors, Mathf, Random, Time, Screen, Input, Debug, Application,
// the attributes and the yield instructions that the scripts use.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Value types and static helpers: Time, Screen and Input read fields that EngineHost sets,
	/// Application writes back to it, and Random shares one System.Random that InitState replaces.
	/// </summary>
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static Vector2 zero { get { return new Vector2(0f, 0f); } }

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }

		public static float Distance(Vector2 a, Vector2 b) { return (a - b).magnitude; }

		// t is clamped to 0..1, so that t = 1 lands exactly on b.
		public static Vector2 Lerp(Vector2 a, Vector2 b, float t)
		{
			t = Mathf.Clamp01(t);
			if (t >= 1f) return b;
			return new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t);
		}

		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public override string ToString() { return string.Format("({0:F1}, {1:F1})", x, y); }
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		public static Vector3 ClampMagnitude(Vector3 v, float maxLength)
		{
			float m = v.magnitude;
			return m > maxLength ? v * (maxLength / m) : v;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public static class Mathf
	{
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Clamp01(float t) { return t < 0f ? 0f : (t > 1f ? 1f : t); }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
	}

	public static class Random
	{
		static System.Random _random = new System.Random();

		public static void InitState(int seed) { _random = new System.Random(seed); }

		// max excluded
		public static int Range(int min, int max) { return max <= min ? min : _random.Next(min, max); }

		// max included
		public static float Range(float min, float max)
		{
			return min + (float)(_random.Next(0, (1 << 24) + 1) / (double)(1 << 24)) * (max - min);
		}
	}

	public static class Time
	{
		public static float deltaTime { get { return EngineHost.deltaTime; } }
	}

	public static class Screen
	{
		public static int width { get { return EngineHost.screenWidth; } }
		public static int height { get { return EngineHost.screenHeight; } }
	}

	public enum KeyCode { Escape = 27 }

	public static class Input
	{
		public static Vector3 mousePosition { get { return EngineHost.mousePosition; } }
		/// <summary>
		/// Only button 0 is reported; any other button always gives false in this stub, unlike
		/// Unity, which also reports the right and middle buttons.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && EngineHost.mouseDownThisFrame; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && EngineHost.mouseUpThisFrame; }
		/// <summary>
		/// Only Escape can ever be reported, and only when the host's back flag is set.
		/// </summary>
		public static bool GetKeyDown(KeyCode key) { return key == KeyCode.Escape && EngineHost.backThisFrame; }
	}

	public static class Debug
	{
		/// <summary>
		/// Messages go to standard error rather than Unity's console.
		/// </summary>
		public static void Log(object message) { Console.Error.WriteLine(message); }
	}

	public static class Application
	{
		// Stands in for the device's browser: the address is printed on standard output.
		public static void OpenURL(string url)
		{
			EngineHost.openedUrls.Add(url);
			Console.Out.WriteLine("open " + url);
		}

		// Ends the host's frame loop.
		public static void Quit() { EngineHost.quit = true; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly System.Collections.IEnumerator routine;
		internal double wakeTime;
		internal int lastFrame;
		internal bool done;

		internal Coroutine(MonoBehaviour owner, System.Collections.IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}
	}
}
