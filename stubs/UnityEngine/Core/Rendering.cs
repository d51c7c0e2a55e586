// Stand-in for Unity's renderers, Material, Sprite, ParticleSystem and Animator: state only, nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		[SerializeField] bool m_Enabled = true;
		[SerializeField] Material m_Material;
		internal bool seen;

		public bool enabled { get => m_Enabled; set => m_Enabled = value; }
		/// <summary>
		/// Unity's material getter hands each renderer its own copy. Here, a Material assigned to
		/// several renderers stays shared.
		/// </summary>
		public Material material { get => m_Material ??= new Material(); set => m_Material = value; }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public bool flipX;
	}

	public class LineRenderer : Renderer
	{
		[SerializeField] Vector3[] positions = new Vector3[2];

		public int positionCount { get => positions.Length; set => Array.Resize(ref positions, value); }
		public void SetPosition(int index, Vector3 position) => positions[index] = position;
		public Vector3 GetPosition(int index) => positions[index];
	}

	public class Material : Object
	{
		public Vector2 mainTextureOffset;
		/// <summary>
		/// Only the _MainTex property is stored; an offset for any other property name is dropped,
		/// which Unity would keep.
		/// </summary>
		public void SetTextureOffset(string property, Vector2 offset) { if (property == "_MainTex") mainTextureOffset = offset; }
	}

	public class Sprite : Object
	{
		public Sprite() { }
		public Sprite(string name) { this.name = name; }
	}

	public class ParticleSystem : Component { }

	// Animation clips are not played; the host attaches events that fire a set time after a trigger or state.
	public class Animator : Behaviour
	{
		[Serializable]
		internal class AnimationEvent
		{
			public string state, method;
			public float delay;
			public bool unscaledTime;
		}

		[SerializeField] List<AnimationEvent> events = new List<AnimationEvent>();

		public string LastState { get; private set; }

		public void AddEvent(string stateOrTrigger, float delay, string method, bool unscaledTime = false) =>
			events.Add(new AnimationEvent { state = stateOrTrigger, delay = delay, method = method, unscaledTime = unscaledTime });

		public void Play(string stateName) => Enter(stateName);
		public void SetTrigger(string name) => Enter(name);

		void Enter(string state)
		{
			LastState = state;
			Engine.animEvents.RemoveAll(e => (object)e.animator == this);
			foreach (AnimationEvent e in events)
			{
				if (e.state == state) Engine.animEvents.Add((this, e.method, (e.unscaledTime ? Time.unscaledTime : Time.time) + e.delay, e.unscaledTime));
			}
		}
	}
}
