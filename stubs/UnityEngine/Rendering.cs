// Stand-in for the Unity engine's rendering, sound and GUI types. Nothing is drawn or played: the
// state the scripts set is kept, GUI.matrix and RotateAroundPivot compute for real, and the last
// texture the GUI drew, with its matrix, and the last clip played are recorded in Engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class Sprite : Object { }
	public class AudioClip : Object { }

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		public void SetFloat(string property, float value) { floats[property] = value; }
		public float GetFloat(string property) { return floats.TryGetValue(property, out float v) ? v : 0; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material own;
		/// <summary>
		/// With no material assigned, the getter makes a new white Material and keeps it; Unity's
		/// getter instead returns a per-renderer copy of the shared material.
		/// </summary>
		public Material material { get { return own ?? (own = new Material()); } set { own = value; } }
		public Material[] materials { get { return new[] { material }; } }
	}
	public class MeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float depth;

		// The active camera tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.objects)
					if (go.activeInHierarchy && go.tag == "MainCamera" && go.camera && go.camera.enabled) return go.camera;
				return null;
			}
		}

		float Slope { get { return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); } }
		float Aspect { get { return (float)Screen.width / Screen.height; } }

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 local = new Vector3((2 * position.x / Screen.width - 1) * Slope * Aspect, (2 * position.y / Screen.height - 1) * Slope, 1);
			return new Ray(transform.position, transform.rotation * local);
		}
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3((l.x / l.z / (Slope * Aspect) + 1) * Screen.width / 2, (l.y / l.z / Slope + 1) * Screen.height / 2, l.z);
		}
	}

	// A clip plays for its state's length in game time.
	public class AnimationState
	{
		public float speed = 1f;
		public float length = 1f;
		internal double startTime = double.NegativeInfinity;
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationState this[string name]
		{
			get
			{
				if (!states.TryGetValue(name, out AnimationState s)) states[name] = s = new AnimationState();
				return s;
			}
		}
		public bool Play() { return Play(string.Empty); }
		public bool Play(string name)
		{
			// Any name is played here, its state created with length 1; Unity returns false for a
			// name with no clip, and its Play() plays the default clip rather than a state named
			// by the empty string.
			this[name].startTime = Time.time;
			return true;
		}
		public bool IsPlaying(string name)
		{
			return states.TryGetValue(name, out AnimationState s) && Time.time < s.startTime + s.length;
		}
	}

	public class AudioSource : Behaviour
	{
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Engine.LastClip = clip; }
	}

	public class GUIStyle
	{
		public int fontSize;
	}

	public class GUISkin : Object
	{
		public GUIStyle label = new GUIStyle();
	}

	public static class GUI
	{
		static GUISkin current;
		static readonly GUISkin builtIn = new GUISkin();
		public static Color color = Color.white;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static GUISkin skin { get { return current ?? builtIn; } set { current = value; } }
		public static void BeginGroup(Rect position) { }
		public static void EndGroup() { }
		public static void Label(Rect position, Texture image) { }
		public static void DrawTexture(Rect position, Texture image)
		{
			Engine.LastDrawnTexture = image;
			Engine.LastDrawnMatrix = matrix;
		}
	}

	public static class GUIUtility
	{
		public static void RotateAroundPivot(float angle, Vector2 pivot)
		{
			float c = (float)Math.Cos(angle * Mathf.Deg2Rad), s = (float)Math.Sin(angle * Mathf.Deg2Rad);
			Matrix4x4 rotate = new Matrix4x4 { m00 = c, m01 = -s, m10 = s, m11 = c };
			Matrix4x4 to = new Matrix4x4 { m00 = 1, m11 = 1, m03 = pivot.x, m13 = pivot.y };
			Matrix4x4 back = new Matrix4x4 { m00 = 1, m11 = 1, m03 = -pivot.x, m13 = -pivot.y };
			GUI.matrix = to * rotate * back * GUI.matrix;
		}
	}
}
