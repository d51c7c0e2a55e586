// Stand-in for Unity's coroutines and yield instructions, resumed by Engine.Step.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current => null;
		public bool MoveNext() => keepWaiting;
		public void Reset() { }
	}

	public class WaitForSecondsRealtime : CustomYieldInstruction
	{
		readonly float wait;
		float until = -1;
		public WaitForSecondsRealtime(float time) { wait = time; }
		public override bool keepWaiting
		{
			get
			{
				if (until < 0) until = Time.unscaledTime + wait;
				return Time.unscaledTime < until;
			}
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal static readonly List<Coroutine> all = new List<Coroutine>();
		readonly MonoBehaviour owner;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		object wait;
		float until;
		int frame;
		internal bool done;

		Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; stack.Push(routine); }

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine(owner, routine);
			all.Add(c);
			c.Advance();
			return c;
		}

		internal static void StopAll(MonoBehaviour owner)
		{
			foreach (Coroutine c in all) if ((object)c.owner == owner) c.done = true;
		}

		// One pass: the normal one after Update, or the end-of-frame one for WaitForEndOfFrame.
		internal static void Run(bool endOfFrame)
		{
			foreach (Coroutine c in all.ToArray())
			{
				if (c.done || (c.wait is WaitForEndOfFrame) != endOfFrame) continue;
				if (c.owner.destroyed) { c.done = true; continue; }
				bool ready = endOfFrame || c.frame < Time.frameCount && c.wait switch
				{
					WaitForSeconds _ => Time.time >= c.until,
					Coroutine k => k.done,
					AsyncOperation op => op.isDone,
					_ => true
				};
				if (ready) c.Advance();
			}
			all.RemoveAll(c => c.done);
		}

		void Advance()
		{
			while (!done && stack.Count > 0)
			{
				IEnumerator e = stack.Peek();
				bool more;
				// As in Unity, an exception ends the whole coroutine, nested routines included.
				// Unity reports it through its log; this stub writes it straight to the console
				// instead.
				try { more = e.MoveNext(); }
				catch (Exception ex) { Console.WriteLine(ex); done = true; return; }
				if (!more) { stack.Pop(); continue; }
				if (e.Current is IEnumerator nested) { stack.Push(nested); continue; }
				wait = e.Current;
				frame = Time.frameCount;
				if (wait is WaitForSeconds w) until = Time.time + w.seconds;
				return;
			}
			done = true;
		}
	}
}
