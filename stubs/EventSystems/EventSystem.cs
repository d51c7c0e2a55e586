// Stand-in for Unity's EventSystem (UnityEngine.EventSystems) with the input module's keyboard/pad navigation and submit.
using System.Collections.Generic;
using InControl;

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }
	public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
	public interface IDeselectHandler : IEventSystemHandler { void OnDeselect(BaseEventData eventData); }
	public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public interface ISubmitHandler : IEventSystemHandler { void OnSubmit(BaseEventData eventData); }
	public interface IMoveHandler : IEventSystemHandler { void OnMove(AxisEventData eventData); }

	public class BaseEventData
	{
		public BaseEventData(EventSystem eventSystem) { this.eventSystem = eventSystem; }
		public EventSystem eventSystem { get; }
		public GameObject selectedObject => eventSystem == null ? null : eventSystem.currentSelectedGameObject;
	}

	public class PointerEventData : BaseEventData
	{
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
	}

	public class AxisEventData : BaseEventData
	{
		public AxisEventData(EventSystem eventSystem) : base(eventSystem) { }
		public Vector2 moveVector;
	}

	public class EventSystem : MonoBehaviour
	{
		public static EventSystem current { get; set; }
		public GameObject firstSelectedGameObject;
		public bool sendNavigationEvents = true;
		private GameObject selected;
		private readonly HashSet<object> held = new HashSet<object>();

		public GameObject currentSelectedGameObject => selected;

		internal static void Reset() { current = null; }

		protected virtual void OnEnable() { current = this; }

		protected virtual void OnDisable()
		{
			if (current == this) current = null;
		}

		protected virtual void Start()
		{
			if (firstSelectedGameObject != null) SetSelectedGameObject(firstSelectedGameObject);
		}

		public void SetSelectedGameObject(GameObject go)
		{
			if (go == selected) return;
			GameObject old = selected;
			selected = go;
			Send<IDeselectHandler>(old, h => h.OnDeselect(new BaseEventData(this)));
			// Nothing here stops a select or deselect handler from calling back in; Unity's
			// EventSystem refuses such a nested call with an error.
			Send<ISelectHandler>(go, h => h.OnSelect(new BaseEventData(this)));
		}

		// Like ExecuteEvents.Execute: every active, enabled component of the object that handles the event.
		public static void Send<T>(GameObject go, System.Action<T> call) where T : class, IEventSystemHandler
		{
			if (go == null) return;
			foreach (Component c in go.GetComponents<Component>())
			{
				if (c is T handler && (!(c is Behaviour b) || b.isActiveAndEnabled)) call(handler);
			}
		}

		bool Pressed(object input, bool down)
		{
			if (!down) { held.Remove(input); return false; }
			return held.Add(input);
		}

		bool Pressed(Key a, Key b, InputControlType c, InputControlType d)
		{
			bool x = Pressed(a, Engine.IsKeyDown(a)), y = Pressed(b, Engine.IsKeyDown(b));
			bool z = Pressed(c, Engine.IsControlDown(c)), w = Pressed(d, Engine.IsControlDown(d));
			return x || y || z || w;
		}

		/// <summary>
		/// Each move fires once per new press, with no repeat while held, unlike Unity's
		/// StandaloneInputModule, which repeats after a delay.
		/// </summary>
		protected virtual void Update()
		{
			Vector2 move = Vector2.zero;
			if (Pressed(Key.LeftArrow, Key.A, InputControlType.DPadLeft, InputControlType.LeftStickLeft)) move = new Vector2(-1, 0);
			if (Pressed(Key.RightArrow, Key.D, InputControlType.DPadRight, InputControlType.LeftStickRight)) move = new Vector2(1, 0);
			if (Pressed(Key.UpArrow, Key.W, InputControlType.DPadUp, InputControlType.LeftStickUp)) move = new Vector2(0, 1);
			if (Pressed(Key.DownArrow, Key.S, InputControlType.DPadDown, InputControlType.LeftStickDown)) move = new Vector2(0, -1);
			// Submit comes from fixed keys and Action1, not from a configurable Submit input as in
			// Unity's input module.
			bool submit = Pressed(Key.Return, Key.Space, InputControlType.Action1, InputControlType.None);
			if (!sendNavigationEvents || selected == null) return;
			if (move != Vector2.zero) Send<IMoveHandler>(selected, h => h.OnMove(new AxisEventData(this) { moveVector = move }));
			else if (submit) Send<ISubmitHandler>(selected, h => h.OnSubmit(new BaseEventData(this)));
		}
	}
}
