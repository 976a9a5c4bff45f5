/*
 * Runs callbacks either on Unity's main thread or on the thread pool. Instances collect calls
 * posted from any thread into a locked pending list and drain it in Update. The static Queue
 * methods hand the same wrapped calls to the thread pool and discard any exception they throw.
 * Each QueuedCall subclass binds a delegate to its arguments, so a single Run call can invoke it
 * later.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

internal delegate void WorkItem();

internal interface IMainThreadDispatcher
{
	void Post(WorkItem action);

	void PostWith<T>(T t, Action<T> action);

	void PostEvent<T>(EventHandler<T> handler, object sender, T args)
		where T : EventArgs;
}

namespace Pridavex.CoreSocial.API
{
	public sealed class UnityDispatcher : MonoBehaviour, IMainThreadDispatcher
	{
		private abstract class QueuedCall
		{
			public abstract void Run();
		}

		private sealed class QueuedWork : QueuedCall
		{
			private readonly WorkItem action;

			public QueuedWork(WorkItem action)
			{
				if (action == null)
					throw new ArgumentNullException("action");

				this.action = action;
			}

			public override void Run()
			{
				this.action();
			}
		}

		private sealed class QueuedWorkWith<T0> : QueuedCall
		{
			private readonly T0 value;
			private readonly Action<T0> action;

			public QueuedWorkWith(T0 value, Action<T0> action)
			{
				if (action == null)
					throw new ArgumentNullException("action");

				this.value = value;
				this.action = action;
			}

			public override void Run()
			{
				this.action(this.value);
			}
		}

		private sealed class QueuedEvent<T0> : QueuedCall
			where T0 : EventArgs
		{
			private readonly EventHandler<T0> handler;
			private readonly object sender;
			private readonly T0 args;

			public QueuedEvent(EventHandler<T0> handler, object sender, T0 args)
			{
				if (handler == null)
					throw new ArgumentNullException("handler");

				this.handler = handler;
				this.sender = sender;
				this.args = args;
			}

			public override void Run()
			{
				this.handler(this.sender, this.args);
			}
		}

		private readonly List<QueuedCall> pending = new List<QueuedCall>();
		private readonly List<QueuedCall> running = new List<QueuedCall>();

		private void Enqueue(QueuedCall call)
		{
			// The lock is needed because posts can come from any thread while Update empties the
			// list on the main thread.
			lock (pending) pending.Add(call);
		}

		#region IMainThreadDispatcher Members
		void IMainThreadDispatcher.Post(WorkItem action)
		{
			// Null delegates are dropped silently here, before the wrapper's own null check could
			// throw.
			if (action != null)
				Enqueue(new QueuedWork(action));
		}

		void IMainThreadDispatcher.PostWith<T>(T t, Action<T> action)
		{
			if (action != null)
				Enqueue(new QueuedWorkWith<T>(t, action));
		}

		void IMainThreadDispatcher.PostEvent<T>(EventHandler<T> handler, object sender, T args)
		{
			if (handler != null)
				Enqueue(new QueuedEvent<T>(handler, sender, args));
		}
		#endregion

		internal static void QueueWork(WorkItem action)
		{
			if (action != null)
				ThreadPool.QueueUserWorkItem(RunQueued, new QueuedWork(action));
		}

		internal static void QueueWorkWith<T>(T t, Action<T> action)
		{
			if (action != null)
				ThreadPool.QueueUserWorkItem(RunQueued, new QueuedWorkWith<T>(t, action));
		}

		internal static void QueueEventWork<T>(EventHandler<T> handler, object sender, T args) where T : EventArgs
		{
			if (handler != null)
				ThreadPool.QueueUserWorkItem(RunQueued, new QueuedEvent<T>(handler, sender, args));
		}

		private static void RunQueued(object state)
		{
			// Exceptions from thread-pool work are caught and discarded, so a failing call leaves
			// no trace.
			try
			{
				((QueuedCall) state).Run();
			}
			catch(Exception) {}
		}

		public void Update()
		{
			if(pending.Count == 0 && running.Count == 0)
				return;

			lock(pending)
			{
				// Moving everything to running under the lock lets callbacks run without holding
				// it. Calls posted during this drain, even by a running callback, wait in pending
				// for a later frame.
				running.AddRange(pending);
				pending.Clear();
			}
			// Each call leaves the list before it runs, so one that throws ends this frame's
			// run and the calls after it run on the next frame, none of them twice.
			while (running.Count > 0)
			{
				var action = running[0];
				running.RemoveAt(0);
				action.Run();
			}
		}
	}
}
