// Stand-in for Unity (UnityEngine), which can't be had here: values, maths, input, camera,
// 2D physics, sprites and audio, with only the members that the game and its host call.
// Nothing is drawn and nothing is heard: PlayOneShot prints "sound NAME VOLUME".
using System;
using System.Globalization;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2(float theX, float theY) { x = theX; y = theY; }
	}

	public struct Vector3 {
		public float x, y, z;
		public static readonly Vector3 zero = new Vector3(0, 0, 0);
		public Vector3(float theX, float theY, float theZ) { x = theX; y = theY; z = theZ; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static implicit operator Vector2(Vector3 theVector) { return new Vector2(theVector.x, theVector.y); }
	}

	public struct Vector4 {
		public float x, y, z, w;
		public Vector4(float theX, float theY, float theZ, float theW) { x = theX; y = theY; z = theZ; w = theW; }
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float theX, float theY, float theWidth, float theHeight) { x = theX; y = theY; width = theWidth; height = theHeight; }
	}

	public struct Color {
		public float r, g, b, a;
		public static readonly Color white = new Color(1, 1, 1, 1);
		public static readonly Color black = new Color(0, 0, 0, 1);
		public static readonly Color red = new Color(1, 0, 0, 1);
		public Color(float theR, float theG, float theB, float theA) { r = theR; g = theG; b = theB; a = theA; }

		public static Color Lerp(Color a, Color b, float t) {
			t = Mathf.Clamp01(t);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}
	}

	public struct Color32 {
		public byte r, g, b, a;
		public Color32(byte theR, byte theG, byte theB, byte theA) { r = theR; g = theG; b = theB; a = theA; }
	}

	public static class Mathf {
		public static int Min(int a, int b) { return Math.Min(a, b); }
		public static float Min(float a, float b) { return Math.Min(a, b); }
		public static float Max(float a, float b) { return Math.Max(a, b); }
		public static int Clamp(int theValue, int theMin, int theMax) { return Math.Clamp(theValue, theMin, theMax); }
		public static float Clamp(float theValue, float theMin, float theMax) { return Math.Clamp(theValue, theMin, theMax); }
		public static float Clamp01(float theValue) { return Math.Clamp(theValue, 0, 1); }
		public static float Log(float theValue, float theBase) { return (float)Math.Log(theValue, theBase); }
		public static float Pow(float theValue, float thePower) { return (float)Math.Pow(theValue, thePower); }
		public static float Sqrt(float theValue) { return (float)Math.Sqrt(theValue); }
		public static int RoundToInt(float theValue) { return (int)Math.Round(theValue, MidpointRounding.ToEven); }
		public static int FloorToInt(float theValue) { return (int)Math.Floor(theValue); }
	}

	public static class Random {
		private static readonly System.Random itsRandom = new System.Random();
		public static int Range(int theMin, int theMax) { return itsRandom.Next(theMin, theMax); }
	}

	// the mouse, as the host sets it before a frame
	public static class Input {
		public static Vector3 mousePosition { get; private set; }
		private static bool[] itsHeld = new bool[3];
		private static bool[] itsHeldBefore = new bool[3];

		/// <summary>
		/// Only the left button is ever set, so buttons 1 and 2 always read as not held, unlike
		/// Unity, which reads the real mouse.
		/// </summary>
		public static void SetMouse(Vector3 thePosition, bool theLeftHeld) {
			mousePosition = thePosition;
			itsHeld[0] = theLeftHeld;
		}

		internal static void EndFrame() {
			itsHeldBefore = (bool[])itsHeld.Clone();
		}

		public static bool GetMouseButton(int theButton) { return itsHeld[theButton]; }
		public static bool GetMouseButtonDown(int theButton) { return itsHeld[theButton] && !itsHeldBefore[theButton]; }
		public static bool GetMouseButtonUp(int theButton) { return !itsHeld[theButton] && itsHeldBefore[theButton]; }
	}

	public static class Screen {
		public static int width { get; private set; }
		public static int height { get; private set; }

		public static void SetResolution(int theWidth, int theHeight, bool theFullScreen) {
			width = theWidth;
			height = theHeight;
		}
	}

	// orthographic only: orthographicSize is half the height of the view in world units
	public class Camera : Behaviour {
		public float orthographicSize = 5;

		/// <summary>
		/// This returns the first camera in the component list on an active object, whatever its
		/// tag or enabled state, while Unity's main is the first enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main {
			get {
				foreach( Component theComponent in EngineLoop.itsComponents ) {
					if( theComponent is Camera theCamera && theCamera && theCamera.gameObject.activeInHierarchy ) {
						return theCamera;
					}
				}
				return null;
			}
		}

		private float unit { get { return orthographicSize * 2 / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 thePoint) {
			Vector3 theCenter = transform.position;
			return new Vector3(theCenter.x + (thePoint.x - Screen.width * 0.5f) * unit,
				theCenter.y + (thePoint.y - Screen.height * 0.5f) * unit, theCenter.z + thePoint.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 thePoint) {
			Vector3 theCenter = transform.position;
			return new Vector3((thePoint.x - theCenter.x) / unit + Screen.width * 0.5f,
				(thePoint.y - theCenter.y) / unit + Screen.height * 0.5f, thePoint.z - theCenter.z);
		}
	}

	public class Collider2D : Behaviour { }

	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2(1, 1);
	}

	public static class Physics2D {
		// the enabled box on an active object that holds the point, lowest z first
		public static Collider2D OverlapPoint(Vector2 thePoint) {
			// Only box colliders are tested, by size alone with no offset or scale, unlike Unity,
			// which tests every 2D collider shape against its scaled outline.
			BoxCollider2D theResult = null;
			foreach( Component theComponent in EngineLoop.itsComponents ) {
				if( theComponent is BoxCollider2D theBox && theBox && theBox.enabled && theBox.gameObject.activeInHierarchy ) {
					Vector3 theCenter = theBox.transform.position;
					if( Math.Abs(thePoint.x - theCenter.x) <= theBox.size.x / 2 && Math.Abs(thePoint.y - theCenter.y) <= theBox.size.y / 2
						&& (theResult == null || theCenter.z < theResult.transform.position.z) ) {
						theResult = theBox;
					}
				}
			}
			return theResult;
		}
	}

	public enum TextureFormat { RGBA32 }

	public enum SpriteMeshType { FullRect }

	// pixels are kept; a new texture is blank
	public class Texture2D : Object {
		public readonly int width;
		public readonly int height;
		private Color32[] itsPixels;

		public Texture2D(int theWidth, int theHeight) : this(theWidth, theHeight, TextureFormat.RGBA32, false) { }

		public Texture2D(int theWidth, int theHeight, TextureFormat theFormat, bool theMipChain) {
			width = theWidth;
			height = theHeight;
			itsPixels = new Color32[theWidth * theHeight];
		}

		public Color32[] GetPixels32() { return (Color32[])itsPixels.Clone(); }
		public void SetPixels32(Color32[] thePixels) { itsPixels = (Color32[])thePixels.Clone(); }
		/// <summary>
		/// Apply does nothing here; in Unity it uploads the pixels to the GPU.
		/// </summary>
		public void Apply() { }
	}

	public class Sprite : Object {
		public Rect rect { get; private set; }

		/// <summary>
		/// Only the rectangle is kept, and the texture, pivot, pixels per unit and border are
		/// dropped, while Unity's sprite exposes them.
		/// </summary>
		public static Sprite Create(Texture2D theTexture, Rect theRect, Vector2 thePivot, float thePixelsPerUnit, uint theExtrude, SpriteMeshType theMeshType) {
			return new Sprite { rect = theRect };
		}

		public static Sprite Create(Texture2D theTexture, Rect theRect, Vector2 thePivot, float thePixelsPerUnit, uint theExtrude, SpriteMeshType theMeshType, Vector4 theBorder) {
			return Create(theTexture, theRect, thePivot, thePixelsPerUnit, theExtrude, theMeshType);
		}
	}

	public class SpriteRenderer : Behaviour {
		public Sprite sprite;
		public Color color = Color.white;
		public Vector2 size;
	}

	public class AudioClip : Object { }

	public static class AudioListener {
		public static float volume = 1;
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		public bool isPlaying { get; private set; }

		/// <summary>
		/// isPlaying stays true until Stop, whereas in Unity it turns false once a clip that does
		/// not loop finishes.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }

		public void PlayOneShot(AudioClip theClip, float theVolume) {
			Console.WriteLine("sound " + theClip.name + " " + theVolume.ToString("0.##", CultureInfo.InvariantCulture));
		}
	}
}
