// Stand-in for Unity's UI components (UnityEngine.UI): state only, nothing is drawn.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
		/// <summary>
		/// Sets color's alpha at once and ignores duration; Unity fades over duration on the canvas
		/// renderer and leaves color unchanged.
		/// </summary>
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { color.a = alpha; }
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1f;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	[Serializable]
	public struct Navigation
	{
		public enum Mode { None = 0, Horizontal = 1, Vertical = 2, Automatic = 3, Explicit = 4 }
		public Mode mode;
		public Selectable selectOnUp, selectOnDown, selectOnLeft, selectOnRight;
		public static Navigation defaultNavigation => new Navigation { mode = Mode.Automatic };
	}

	public class Selectable : MonoBehaviour, IMoveHandler
	{
		public bool interactable = true;
		public Navigation navigation = Navigation.defaultNavigation;

		public virtual void Select()
		{
			if (EventSystem.current != null) EventSystem.current.SetSelectedGameObject(gameObject);
		}

		// Explicit links first; Automatic picks the nearest active, interactable selectable that way.
		public Selectable FindSelectable(Vector3 dir)
		{
			if (navigation.mode == Navigation.Mode.Explicit)
				return dir.x < 0 ? navigation.selectOnLeft : dir.x > 0 ? navigation.selectOnRight : dir.y > 0 ? navigation.selectOnUp : navigation.selectOnDown;
			if (navigation.mode == Navigation.Mode.None) return null;
			if (navigation.mode == Navigation.Mode.Horizontal && dir.x == 0 || navigation.mode == Navigation.Mode.Vertical && dir.y == 0) return null;
			Selectable best = null;
			float bestScore = float.MaxValue;
			foreach (Selectable s in FindObjectsOfType<Selectable>())
			{
				Vector3 to = s.transform.position - transform.position;
				float along = Vector3.Dot(to, dir);
				if (s == this || !s.interactable || !s.isActiveAndEnabled || along <= 0f) continue;
				float score = to.magnitude * to.magnitude / along;
				if (score < bestScore) { bestScore = score; best = s; }
			}
			return best;
		}

		public virtual void OnMove(AxisEventData eventData)
		{
			Selectable next = FindSelectable(eventData.moveVector);
			if (next != null && next.isActiveAndEnabled && EventSystem.current != null) EventSystem.current.SetSelectedGameObject(next.gameObject);
		}
	}

	public class Button : Selectable, ISubmitHandler, IPointerClickHandler
	{
		public UnityEvent onClick = new UnityEvent();

		void Press()
		{
			if (isActiveAndEnabled && interactable) onClick.Invoke();
		}

		public virtual void OnSubmit(BaseEventData eventData) { Press(); }
		public virtual void OnPointerClick(PointerEventData eventData) { Press(); }
	}

	public class Slider : Selectable
	{
		public float minValue = 0f;
		public float maxValue = 1f;
		public bool wholeNumbers;
		[SerializeField] private float m_Value;
		public UnityEvent<float> onValueChanged = new UnityEvent<float>();

		public float value
		{
			get { return m_Value; }
			set { Set(value, true); }
		}

		public void SetValueWithoutNotify(float input) { Set(input, false); }

		void Set(float input, bool notify)
		{
			float v = Mathf.Clamp(wholeNumbers ? (float)Math.Round(input) : input, minValue, maxValue);
			if (v == m_Value) return;
			m_Value = v;
			if (notify) onValueChanged.Invoke(v);
		}

		// Left and right step the value by a tenth of the range, as a horizontal slider does.
		public override void OnMove(AxisEventData eventData)
		{
			float step = wholeNumbers ? 1f : (maxValue - minValue) * 0.1f;
			// Every slider acts as a left-to-right horizontal one. Unity's Slider follows its
			// direction, stepping on up and down when vertical and reversing when flipped.
			if (eventData.moveVector.x != 0 && interactable) value += Math.Sign(eventData.moveVector.x) * step;
			else base.OnMove(eventData);
		}
	}

	public class InputField : Selectable
	{
		public string text = "";
	}
}
