/*
 * Tests UnityDispatcher. Work posted from any thread runs on the main thread in the next frame, in
 * posting order, and work posted during a run waits for the frame after. An exception escapes the
 * frame that hit it. The static QueueWork methods run work on the thread pool instead, where an
 * exception from the work is not passed on.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Pridavex.CoreSocial.API;
using UnityEngine;
using Xunit;

public class UnityDispatcherTests
{
	private readonly IMainThreadDispatcher dispatcher;
	private readonly List<string> log = new List<string>();

	public UnityDispatcherTests()
	{
		Host.Reset();
		this.dispatcher = new GameObject("dispatcher").AddComponent<UnityDispatcher>();
	}

	private static void OnThread(Action action)
	{
		// Joining ensures every post has been made before the test goes on to run frames.
		var thread = new Thread(() => action());
		thread.Start();
		thread.Join();
	}

	[Fact]
	public void WorkPostedFromAnotherThreadRunsOnTheNextFrame()
	{
		var mainThread = Thread.CurrentThread.ManagedThreadId;
		var ranOn = 0;
		OnThread(() => this.dispatcher.Post(() => ranOn = Thread.CurrentThread.ManagedThreadId));
		// Posting alone runs nothing; the work waits for a frame.
		Assert.Equal(0, ranOn);

		Host.Frame(0.1f);

		Assert.Equal(mainThread, ranOn);
	}

	[Fact]
	public void PostsRunInOrderAndWorkPostedDuringARunWaitsAFrame()
	{
		OnThread(() =>
		{
			this.dispatcher.Post(() => this.log.Add("post"));
			// A null post adds nothing to the log and stops nothing after it.
			this.dispatcher.Post(null);
			this.dispatcher.PostWith(7, n => this.log.Add("with " + n));
			this.dispatcher.PostEvent<EventArgs>((sender, args) => this.log.Add("event " + sender), "s", null);
			// The inner post is made while the first frame runs, so its work appears only in the
			// second frame.
			this.dispatcher.Post(() => this.dispatcher.Post(() => this.log.Add("later")));
		});

		Host.Frame(0.1f);
		Assert.Equal(new[] { "post", "with 7", "event s" }, this.log);

		Host.Frame(0.1f);
		Assert.Equal("later", this.log[3]);
	}

	[Fact]
	public void ACallThatThrowsRunsOnceAndTheCallsAfterItRunNextFrame()
	{
		this.dispatcher.Post(() => { this.log.Add("throws"); throw new InvalidOperationException(); });
		this.dispatcher.Post(() => this.log.Add("after"));

		// The exception leaves Host.Frame. "after" is not lost: the log shows it running before
		// "next" in the following frame.
		Assert.Throws<InvalidOperationException>(() => Host.Frame(0.1f));
		this.dispatcher.Post(() => this.log.Add("next"));
		Host.Frame(0.1f);

		Assert.Equal(new[] { "throws", "after", "next" }, this.log);
	}

	[Fact]
	public void QueuedWorkRunsOnThePoolAndItsErrorsAreDropped()
	{
		// Counts the three calls that do not throw; the throwing one must not keep the others from
		// running.
		var done = new CountdownEvent(3);
		var onPool = new List<bool>();
		Action ran = () =>
		{
			lock (onPool)
				onPool.Add(Thread.CurrentThread.IsThreadPoolThread);
			done.Signal();
		};

		UnityDispatcher.QueueWork(() => { throw new InvalidOperationException(); });
		UnityDispatcher.QueueWork(() => ran());
		UnityDispatcher.QueueWorkWith(1, n => ran());
		UnityDispatcher.QueueEventWork<EventArgs>((sender, args) => ran(), this, null);

		// Waits at most 5 seconds for the pool calls.
		Assert.True(done.Wait(5000));
		Assert.Equal(new[] { true, true, true }, onPool);
	}
}
