// Stand-in for Unity (UnityEngine), which can't be had here: objects, components, frames and
// coroutines as Unity runs them, with only the members that the game and its host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine {
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	public class Object {
		public string name;
		internal bool isDestroyed;

		public static implicit operator bool(Object theObject) {
			return (object)theObject != null && !theObject.isDestroyed;
		}

		/// <summary>
		/// Marks the object destroyed at once, so it tests false straight away. Unity destroys it
		/// at the end of the frame, and destroying a GameObject also destroys its components and
		/// children, which this stub does not do.
		/// </summary>
		public static void Destroy(Object theObject) {
			theObject.isDestroyed = true;
		}

		// clones the hierarchy, copying public and [SerializeField] fields, and awakes the clone at once
		public static GameObject Instantiate(GameObject theOriginal, Transform theParent) {
			GameObject theClone = Clone(theOriginal, theParent);
			foreach( MonoBehaviour theBehaviour in theClone.GetComponentsInChildren<MonoBehaviour>(false) ) {
				theBehaviour.AwakeOnce();
			}
			return theClone;
		}

		private static GameObject Clone(GameObject theOriginal, Transform theParent) {
			GameObject theClone = new GameObject(theOriginal.name);
			theClone.transform.SetParent(theParent);
			theClone.SetActive(theOriginal.activeSelf);
			foreach( Component theSource in theOriginal.itsComponents ) {
				Component theTarget = theSource is Transform ? theClone.transform : theClone.AddComponent(theSource.GetType());
				for( Type theType = theSource.GetType(); theType != typeof(Object); theType = theType.BaseType ) {
					foreach( FieldInfo theField in theType.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly) ) {
						if( theField.IsPublic || theField.IsDefined(typeof(SerializeField)) ) {
							object theValue = theField.GetValue(theSource);
							// References are copied as they stand, and arrays shallowly. Unity's
							// Instantiate instead points references to objects inside the cloned
							// hierarchy at their clones.
							theField.SetValue(theTarget, theValue is Array theArray ? theArray.Clone() : theValue);
						}
					}
				}
			}
			foreach( Transform theChild in theOriginal.transform.itsChildren ) {
				Clone(theChild.gameObject, theClone.transform);
			}
			return theClone;
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> itsComponents = new List<Component>();
		public readonly Transform transform;
		public bool activeSelf { get; private set; } = true;

		public GameObject(string theName) {
			name = theName;
			EngineLoop.itsObjects.Add(this);
			transform = AddComponent<Transform>();
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Only sets the flag. Unity also calls Awake and OnEnable when an object becomes active,
		/// while here Awake waits for the next RunFrame.
		/// </summary>
		public void SetActive(bool theValue) {
			activeSelf = theValue;
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		/// <summary>
		/// Unity calls Awake on a MonoBehaviour added to an active object right away. This stub
		/// leaves it to the next RunFrame.
		/// </summary>
		public Component AddComponent(Type theType) {
			Component theComponent = (Component)Activator.CreateInstance(theType, true);
			theComponent.itsGameObject = this;
			itsComponents.Add(theComponent);
			EngineLoop.itsComponents.Add(theComponent);
			return theComponent;
		}

		public T GetComponent<T>() {
			foreach( Component theComponent in itsComponents ) {
				if( theComponent is T theResult && theComponent ) {
					return theResult;
				}
			}
			return default(T);
		}

		public T[] GetComponentsInChildren<T>(bool theIncludeInactive) {
			List<T> theResult = new List<T>();
			Collect(theResult, theIncludeInactive);
			return theResult.ToArray();
		}

		private void Collect<T>(List<T> theResult, bool theIncludeInactive) {
			if( theIncludeInactive || activeInHierarchy ) {
				foreach( Component theComponent in itsComponents ) {
					if( theComponent is T theFound && theComponent ) {
						theResult.Add(theFound);
					}
				}
				foreach( Transform theChild in transform.itsChildren ) {
					theChild.gameObject.Collect(theResult, theIncludeInactive);
				}
			}
		}
	}

	public class Component : Object {
		internal GameObject itsGameObject;

		public GameObject gameObject { get { return itsGameObject; } }
		public Transform transform { get { return itsGameObject.transform; } }

		public T GetComponent<T>() {
			return itsGameObject.GetComponent<T>();
		}

		public T[] GetComponentsInChildren<T>(bool theIncludeInactive) {
			return itsGameObject.GetComponentsInChildren<T>(theIncludeInactive);
		}
	}

	public sealed class Transform : Component {
		public Vector3 localPosition;
		public Vector3 localEulerAngles;
		internal readonly List<Transform> itsChildren = new List<Transform>();

		public Transform parent { get; private set; }
		public int childCount { get { return itsChildren.Count; } }

		public Vector3 position {
			// Only adds up local positions. Unity also applies each parent's rotation and scale.
			get { return parent == null ? localPosition : parent.position + localPosition; }
		}

		public void SetParent(Transform theParent) {
			parent?.itsChildren.Remove(this);
			parent = theParent;
			theParent?.itsChildren.Add(this);
		}

		public Transform GetChild(int theIndex) {
			return itsChildren[theIndex];
		}

		// a direct child by name
		public Transform Find(string theName) {
			return itsChildren.Find(theChild => theChild.gameObject.name == theName);
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool isAwoken;
		internal bool isStarted;

		public static void print(object theMessage) {
			Console.WriteLine(theMessage);
		}

		public Coroutine StartCoroutine(string theMethodName) {
			return StartCoroutine((IEnumerator)Method(theMethodName).Invoke(this, null));
		}

		public Coroutine StartCoroutine(IEnumerator theRoutine) {
			Coroutine theCoroutine = new Coroutine { itsOwner = this, itsRoutine = theRoutine };
			EngineLoop.itsCoroutines.Add(theCoroutine);
			theCoroutine.Step();
			return theCoroutine;
		}

		internal void AwakeOnce() {
			if( !isAwoken ) {
				isAwoken = true;
				Call("Awake");
			}
		}

		internal void Call(string theMethodName) {
			Method(theMethodName)?.Invoke(this, null);
		}

		private MethodInfo Method(string theMethodName) {
			return GetType().GetMethod(theMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		}
	}

	public sealed class Coroutine {
		internal MonoBehaviour itsOwner;
		internal IEnumerator itsRoutine;
		internal double itsWaitUntil;
		internal Func<bool> itsWaitWhile;
		internal int itsFrame;

		internal bool IsReady() {
			return itsFrame < EngineLoop.itsFrame && itsWaitUntil <= EngineLoop.itsTime + 1e-6
				&& (itsWaitWhile == null || !itsWaitWhile());
		}

		// runs up to the next yield
		internal void Step() {
			itsFrame = EngineLoop.itsFrame;
			if( !itsRoutine.MoveNext() ) {
				EngineLoop.itsCoroutines.Remove(this);
				return;
			}
			object theYield = itsRoutine.Current;
			itsWaitUntil = theYield is WaitForSeconds theWait ? EngineLoop.itsTime + theWait.itsSeconds : 0;
			itsWaitWhile = (theYield as WaitWhile)?.itsPredicate;
		}
	}

	public sealed class WaitForSeconds {
		internal readonly float itsSeconds;
		public WaitForSeconds(float theSeconds) { itsSeconds = theSeconds; }
	}

	public sealed class WaitWhile {
		internal readonly Func<bool> itsPredicate;
		public WaitWhile(Func<bool> thePredicate) { itsPredicate = thePredicate; }
	}

	public static class Time {
		public static float time { get { return (float)EngineLoop.itsTime; } }
		/// <summary>
		/// Fixed at 1/60 s, whereas Unity measures each frame's real duration.
		/// </summary>
		public static float deltaTime { get { return 1.0f / 60; } }
	}

	// not Unity's: the host's side of the stand-in, which starts the engine anew and runs its frames
	public static class EngineLoop {
		internal static readonly List<GameObject> itsObjects = new List<GameObject>();
		internal static readonly List<Component> itsComponents = new List<Component>();
		internal static readonly List<Coroutine> itsCoroutines = new List<Coroutine>();
		internal static int itsFrame;
		internal static double itsTime;

		public static bool hasQuit { get; internal set; }
		public static IEnumerable<GameObject> objects { get { return itsObjects; } }

		public static void Reset(string theDataPath) {
			itsObjects.Clear();
			itsComponents.Clear();
			itsCoroutines.Clear();
			itsFrame = 0;
			itsTime = 0;
			hasQuit = false;
			Directory.CreateDirectory(theDataPath);
			Application.persistentDataPath = theDataPath;
			PlayerPrefs.Load();
			Screen.SetResolution(960, 720, false);
			Input.SetMouse(Vector3.zero, false);
			AudioListener.volume = 1;
		}

		// one frame of 1/60 s: awake, start, update, then the coroutines
		public static void RunFrame() {
			itsFrame++;
			itsTime = itsFrame / 60.0;
			for( int i = 0; i < itsComponents.Count; i++ ) {
				if( itsComponents[i] is MonoBehaviour theBehaviour && theBehaviour && theBehaviour.gameObject.activeInHierarchy ) {
					theBehaviour.AwakeOnce();
				}
			}
			for( int i = 0; i < itsComponents.Count; i++ ) {
				if( itsComponents[i] is MonoBehaviour theBehaviour && IsRunning(theBehaviour) && !theBehaviour.isStarted ) {
					theBehaviour.isStarted = true;
					theBehaviour.Call("Start");
				}
			}
			for( int i = 0; i < itsComponents.Count; i++ ) {
				if( itsComponents[i] is MonoBehaviour theBehaviour && IsRunning(theBehaviour) && theBehaviour.isStarted ) {
					theBehaviour.Call("Update");
				}
			}
			foreach( Coroutine theCoroutine in itsCoroutines.ToArray() ) {
				if( !theCoroutine.itsOwner || !theCoroutine.itsOwner.gameObject.activeInHierarchy ) {
					itsCoroutines.Remove(theCoroutine);
				}
				else if( theCoroutine.IsReady() ) {
					theCoroutine.Step();
				}
			}
			itsComponents.RemoveAll(theComponent => !theComponent);
			Input.EndFrame();
		}

		private static bool IsRunning(MonoBehaviour theBehaviour) {
			return theBehaviour && theBehaviour.isAwoken && theBehaviour.enabled && theBehaviour.gameObject.activeInHierarchy;
		}
	}

	public static class Application {
		/// <summary>
		/// A fixed value in this stub. Unity takes it from the project's settings.
		/// </summary>
		public static string version = "1.0";
		public static string persistentDataPath { get; internal set; }
		public static bool isEditor { get { return false; } }

		/// <summary>
		/// Only sets hasQuit for the host loop, whereas Unity's player closes the application.
		/// </summary>
		public static void Quit() {
			EngineLoop.hasQuit = true;
		}
	}

	// kept as key=value lines in a file in Application.persistentDataPath
	public static class PlayerPrefs {
		private static readonly Dictionary<string, int> itsValues = new Dictionary<string, int>();

		private static string path { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		internal static void Load() {
			itsValues.Clear();
			if( File.Exists(path) ) {
				foreach( string theLine in File.ReadAllLines(path) ) {
					string[] thePair = theLine.Split('=');
					itsValues[thePair[0]] = int.Parse(thePair[1]);
				}
			}
		}

		public static int GetInt(string theKey, int theDefault) {
			return itsValues.TryGetValue(theKey, out int theValue) ? theValue : theDefault;
		}

		public static void SetInt(string theKey, int theValue) {
			// Writes the file on every call. Unity keeps changes in memory until PlayerPrefs.Save
			// or until the application quits.
			itsValues[theKey] = theValue;
			List<string> theLines = new List<string>();
			foreach( KeyValuePair<string, int> thePair in itsValues ) {
				theLines.Add(thePair.Key + "=" + thePair.Value);
			}
			File.WriteAllLines(path, theLines);
		}
	}
}
