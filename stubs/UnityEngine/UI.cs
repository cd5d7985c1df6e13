// Stand-in for Unity's UnityEngine.UI and UnityEngine.Events, which can't be had here:
// the UI state that the game sets and the host reads, and the events that the host invokes.
using System.Collections.Generic;

namespace UnityEngine.Events {
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 theArg);

	public class UnityEvent {
		private readonly List<UnityAction> itsListeners = new List<UnityAction>();
		public void AddListener(UnityAction theListener) { itsListeners.Add(theListener); }
		public void Invoke() { foreach( UnityAction theListener in itsListeners.ToArray() ) theListener(); }
	}

	public class UnityEvent<T0> {
		private readonly List<UnityAction<T0>> itsListeners = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> theListener) { itsListeners.Add(theListener); }
		public void Invoke(T0 theArg) { foreach( UnityAction<T0> theListener in itsListeners.ToArray() ) theListener(theArg); }
	}
}

namespace UnityEngine.UI {
	using UnityEngine.Events;

	public class Graphic : Behaviour {
		public Color color = Color.white;
	}

	public class Image : Graphic {
		public Sprite sprite;
	}

	public class Text : Graphic {
		public string text = "";
	}

	public struct SpriteState {
		public Sprite highlightedSprite;
		public Sprite pressedSprite;
		public Sprite disabledSprite;
	}

	public class Selectable : Behaviour {
		public enum Transition { ColorTint, SpriteSwap }

		public bool interactable = true;
		public Graphic targetGraphic;
		public Transition transition = Transition.ColorTint;
		public SpriteState spriteState;
	}

	public class Button : Selectable {
		public UnityEvent onClick = new UnityEvent();
	}

	public class Slider : Selectable {
		/// <summary>
		/// Changing minValue or maxValue here leaves the current value as it is, unlike Unity,
		/// which clamps the value again and notifies listeners if it moves.
		/// </summary>
		public float minValue;
		public float maxValue = 1;
		public UnityEvent<float> onValueChanged = new UnityEvent<float>();
		private float itsValue;

		public float value {
			get { return itsValue; }
			set {
				float theOld = itsValue;
				SetValueWithoutNotify(value);
				if( itsValue != theOld ) {
					onValueChanged.Invoke(itsValue);
				}
			}
		}

		public void SetValueWithoutNotify(float theValue) {
			itsValue = Mathf.Max(minValue, Mathf.Min(theValue, maxValue));
		}
	}

	public class Toggle : Selectable {
		public Graphic graphic;
		public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
		private bool itsIsOn;

		public bool isOn {
			get { return itsIsOn; }
			set {
				if( itsIsOn != value ) {
					itsIsOn = value;
					onValueChanged.Invoke(value);
				}
			}
		}

		public void SetIsOnWithoutNotify(bool theValue) {
			itsIsOn = theValue;
		}
	}
}
