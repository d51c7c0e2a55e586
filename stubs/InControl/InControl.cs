// Stand-in for InControl: player actions bound to keys and controller controls, polled from UnityEngine.Engine once per frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace InControl
{
	public enum Key
	{
		None,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Key0, Key1, Key2, Key3, Key4, Key5, Key6, Key7, Key8, Key9,
		LeftArrow, RightArrow, UpArrow, DownArrow,
		Space, Escape, Return, LeftShift, Tab, Backspace
	}

	public enum InputControlType
	{
		None,
		LeftStickUp, LeftStickDown, LeftStickLeft, LeftStickRight,
		DPadUp, DPadDown, DPadLeft, DPadRight,
		Action1, Action2, Action3, Action4,
		LeftTrigger, RightTrigger,
		Start, Select, Command, Plus, Share, Options
	}

	public enum BindingSourceType { None, DeviceBindingSource, KeyBindingSource }

	// Brings every live action set up to the current frame, so all of them see a press on the same frame.
	internal static class InputManager
	{
		static readonly List<WeakReference<PlayerActionSet>> sets = new List<WeakReference<PlayerActionSet>>();
		static int frame = -1;

		internal static void Add(PlayerActionSet set) { sets.Add(new WeakReference<PlayerActionSet>(set)); }

		internal static void Update()
		{
			if (frame == Time.frameCount) return;
			frame = Time.frameCount;
			sets.RemoveAll(r => !r.TryGetTarget(out _));
			foreach (WeakReference<PlayerActionSet> r in sets.ToArray())
			{
				if (r.TryGetTarget(out PlayerActionSet set)) set.Update(frame);
			}
		}
	}

	public abstract class PlayerActionSet
	{
		private readonly List<PlayerAction> actions = new List<PlayerAction>();
		private readonly int createdFrame = Time.frameCount;
		private int updatedFrame = -1;

		public event Action<BindingSourceType> OnLastInputTypeChanged;
		public BindingSourceType LastInputType { get; private set; }

		protected PlayerActionSet() { InputManager.Add(this); }

		protected PlayerAction CreatePlayerAction(string name)
		{
			PlayerAction action = new PlayerAction(name, this);
			actions.Add(action);
			return action;
		}

		protected PlayerTwoAxisAction CreateTwoAxisPlayerAction(PlayerAction negativeX, PlayerAction positiveX, PlayerAction negativeY, PlayerAction positiveY)
			=> new PlayerTwoAxisAction(negativeX, positiveX, negativeY, positiveY);

		// A set made during this frame takes the current state as its start, so a key already held is no new press.
		internal void Update(int frame)
		{
			if (updatedFrame == frame) return;
			bool prime = updatedFrame == -1 && frame == createdFrame;
			updatedFrame = frame;
			BindingSourceType last = LastInputType;
			foreach (PlayerAction action in actions)
			{
				BindingSourceType source = action.Update(prime);
				if (source != BindingSourceType.None) last = source;
			}
			if (last == LastInputType) return;
			LastInputType = last;
			OnLastInputTypeChanged?.Invoke(last);
		}
	}

	public class PlayerAction
	{
		private readonly List<Key[]> keys = new List<Key[]>();
		private readonly List<InputControlType> controls = new List<InputControlType>();
		private bool state, previous, keyDown, controlDown;

		internal PlayerAction(string name, PlayerActionSet owner)
		{
			Name = name;
			Owner = owner;
		}

		public string Name { get; }
		public PlayerActionSet Owner { get; }

		public void ClearBindings()
		{
			keys.Clear();
			controls.Clear();
		}

		public void AddDefaultBinding(params Key[] keyCombo) { keys.Add(keyCombo); }
		public void AddDefaultBinding(InputControlType control) { controls.Add(control); }

		internal BindingSourceType Update(bool prime)
		{
			bool k = keys.Exists(combo => Array.TrueForAll(combo, Engine.IsKeyDown));
			bool c = controls.Exists(Engine.IsControlDown);
			BindingSourceType source = prime ? BindingSourceType.None
				: k && !keyDown ? BindingSourceType.KeyBindingSource
				: c && !controlDown ? BindingSourceType.DeviceBindingSource : BindingSourceType.None;
			keyDown = k;
			controlDown = c;
			previous = prime ? k || c : state;
			state = k || c;
			return source;
		}

		bool State(bool now)
		{
			// Input is polled only when some action is read, at most once per frame, while
			// InControl polls every frame. So previous is the state at the last frame any action
			// was read, which need not be the frame before.
			InputManager.Update();
			Owner.Update(Time.frameCount);
			return now ? state : previous;
		}

		public bool IsPressed => State(true);
		public bool WasPressed => State(true) && !previous;
		public bool WasReleased => !State(true) && previous;
		/// <summary>
		/// Value is only 0 or 1 here, while InControl gives the analog value of a stick or trigger
		/// binding.
		/// </summary>
		public float Value => IsPressed ? 1f : 0f;
	}

	public class PlayerTwoAxisAction
	{
		private readonly PlayerAction left, right, down, up;

		internal PlayerTwoAxisAction(PlayerAction left, PlayerAction right, PlayerAction down, PlayerAction up)
		{
			this.left = left;
			this.right = right;
			this.down = down;
			this.up = up;
		}

		public float X => right.Value - left.Value;
		public float Y => up.Value - down.Value;
		public Vector2 Value => new Vector2(X, Y);
		public bool IsPressed => left.IsPressed || right.IsPressed || down.IsPressed || up.IsPressed;
	}
}
