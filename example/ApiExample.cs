using System;
using System.Globalization;
using System.Threading;
using Pridavex.CoreSocial.API;
using UnityEngine;

/// <summary>
/// The library's short example: a signed server-time message written and read back, and a call
/// posted to the main-thread dispatcher from another thread, run by one frame.
/// </summary>
internal static class ApiExample
{
	public static void RunApiExample()
	{
		var time = new DateTime(2024, 5, 1, 12, 30, 15, 250);
		var message = WwwRequestBehaviour.BuildSignature("score", time, "1200");
		Console.WriteLine("signed message: " + message);

		DateTime serverTime;
		string value;
		WwwRequestBehaviour.ParseServerTime(message, "score", out serverTime, out value);
		Console.WriteLine("parsed back:    score=" + value + ", time=" + serverTime.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture));

		Host.Reset();
		IMainThreadDispatcher dispatcher = new GameObject("dispatcher").AddComponent<UnityDispatcher>();
		var postingThread = Thread.CurrentThread.ManagedThreadId;
		var worker = new Thread(() =>
		{
			postingThread = Thread.CurrentThread.ManagedThreadId;
			dispatcher.Post(() => Console.WriteLine("dispatcher:     posted on thread " + postingThread + ", ran on thread " + Thread.CurrentThread.ManagedThreadId + " in frame " + Time.frameCount));
		});
		worker.Start();
		worker.Join();
		Host.Frame(1f / 60f);
	}
}
