// Stand-in for the game engine's components and services that the scripts call: renderer,
// camera, physics bodies, audio, animation, input, screen, time, debug log and GUI. Nothing is
// drawn, played or simulated; each keeps the state that the scripts set and read.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
	public class SerializeField : Attribute { }
	public class HideInInspector : Attribute { }

	public class Texture : Object { }
	public class Material { public Color color = Color.white; }

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();

		internal override Component Copy()
		{
			Renderer copy = (Renderer)base.Copy();
			copy.material = new Material { color = material.color };
			return copy;
		}
	}

	public class Camera : Behaviour { public Rect rect = new Rect(0, 0, 1, 1); }
	public class Rigidbody : Component { public Vector3 velocity, angularVelocity; }
	public class Collider : Component { public bool enabled = true; }
	public class BoxCollider : Collider { }

	public class Collision
	{
		public GameObject gameObject;
		public Vector3 relativeVelocity;
		public Collision(GameObject gameObject, Vector3 relativeVelocity) { this.gameObject = gameObject; this.relativeVelocity = relativeVelocity; }
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class AnimationState { public string name; public float time, speed = 1, length = 1; }

	public class Animation : Behaviour, IEnumerable
	{
		public readonly List<AnimationState> states = new List<AnimationState>();
		public string playing;
		public IEnumerator GetEnumerator() { return states.GetEnumerator(); }
		public void Play(string name) { playing = name; }
		/// <summary>
		/// Sample does nothing here, whereas Unity's Animation.Sample applies the current animation
		/// state to the object.
		/// </summary>
		public void Sample() { }
		public void Stop() { playing = null; }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame { }

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch { public Vector2 position; public TouchPhase phase; }
	public static class Input { public static Touch[] touches = new Touch[0]; }
	public static class Screen { public static int width = 1280, height = 720; }

	public static class Time
	{
		public static int frameCount { get; internal set; }
		/// <summary>
		/// Delta time is fixed at 0.02 seconds, so time is frameCount times 0.02; in Unity
		/// deltaTime is the measured length of each frame.
		/// </summary>
		public static float deltaTime { get { return 0.02f; } }
		public static float time { get { return frameCount * deltaTime; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public static class GUI
	{
		public static Color color = Color.white;
		public static void DrawTexture(Rect position, Texture image) { }
		public static void Label(Rect position, string text) { }
	}
}
