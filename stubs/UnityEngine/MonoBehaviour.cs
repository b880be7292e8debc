// Part of the stand-in of Unity's engine for running the game's scripts outside Unity: MonoBehaviour, coroutines, Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation : YieldInstruction
	{
		internal bool done;
		public bool isDone { get { return done; } }
		/// <summary>
		/// progress is only 0 or 1 here, unlike Unity, which reports partial progress while
		/// loading.
		/// </summary>
		public float progress { get { return done ? 1f : 0f; } }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string methodName;
		internal IEnumerator routine;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waitFor;
		internal float resumeAt;
		internal int lastFrame;
		internal bool done;

		// Runs the coroutine until its next yield; false when it has finished.
		internal void Advance()
		{
			lastFrame = Time.frameCount;
			waitFor = null;
			try
			{
				while (stack.Count > 0)
				{
					IEnumerator top = stack.Peek();
					if (!top.MoveNext()) { stack.Pop(); continue; }
					object cur = top.Current;
					if (cur is IEnumerator nested) { stack.Push(nested); continue; }
					if (cur is WaitForSeconds w) resumeAt = Time.time + w.seconds;
					waitFor = cur;
					return;
				}
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
			done = true;
		}

		internal bool Ready()
		{
			switch (waitFor)
			{
				case WaitForSeconds _: return Time.time >= resumeAt;
				case AsyncOperation op: return op.done;
				// Blocks the frame until the request ends, unlike Unity, which keeps frames
				// running and resumes the coroutine once the download is done.
				case WWW www: www.WaitDone(); return true;
				case Coroutine c: return c.done;
				default: return true;
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, started, enabledLive;

		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine, null); }

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Host.FindMethod(GetType(), methodName, value, value != null);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			object r = Host.Call(this, m, m.GetParameters().Length == 1 ? new[] { value } : null);
			return r == null ? null : Host.StartCoroutine(this, (IEnumerator)r, methodName);
		}

		public void StopCoroutine(string methodName) { Host.StopCoroutines(this, c => c.methodName == methodName); }

		public void StopCoroutine(IEnumerator routine) { Host.StopCoroutines(this, c => c.routine == routine); }

		public void StopCoroutine(Coroutine routine) { Host.StopCoroutines(this, c => c == routine); }

		public void StopAllCoroutines() { Host.StopCoroutines(this, c => true); }

		public void Invoke(string methodName, float time) { Host.AddInvoke(this, methodName, time); }

		public void CancelInvoke() { Host.CancelInvokes(this, null); }

		public void CancelInvoke(string methodName) { Host.CancelInvokes(this, methodName); }

		public bool IsInvoking() { return Host.IsInvoking(this, null); }

		public bool IsInvoking(string methodName) { return Host.IsInvoking(this, methodName); }
	}
}
