using System;
using System.Collections.Generic;
using System.Threading;
using Seagull.BtSystem.Support;
using Xunit;

public class TemplateThreadTests
{
	class Worker : IThreadWorker
	{
		public readonly ThreadMessageQueue<string> Queue = new ThreadMessageQueue<string>();
		public readonly List<string> Log = new List<string>();
		public bool InitResult = true, ExecuteResult = true, ResetResult, ResetNeeded;

		public bool NeedsReset { get { return ResetNeeded; } }
		public bool Initialize(TemplateThread context) { context.AddWaitHandle(Queue.MessageAvailable, false); Add("init"); return InitResult; }
		public bool Execute(TemplateThread context) { Add("exec:" + Queue.Receive()); return ExecuteResult; }
		public bool Reset(TemplateThread context) { ResetNeeded = false; Add("reset"); return ResetResult; }
		public bool Shutdown(TemplateThread context) { Add("shutdown"); return true; }
		public void OnException(Exception ex) { }
		void Add(string s) { lock (Log) Log.Add(s); }
		public string Joined { get { lock (Log) return string.Join(",", Log); } }
	}

	static void WaitUntil(Func<bool> done)
	{
		for (int i = 0; i < 200 && !done(); i++)
			Thread.Sleep(20);
	}

	[Fact]
	public void QueuedMessagesAreExecutedOneByOneUntilStopped()
	{
		var worker = new Worker();
		var thread = new TemplateThread { Worker = worker };
		Assert.True(thread.Start());
		worker.Queue.Send("a");
		worker.Queue.Send("b");
		WaitUntil(() => worker.Joined.Contains("exec:b"));
		Assert.True(thread.Stop(TimeSpan.FromSeconds(5)));
		Assert.False(thread.IsAlive);
		Assert.Equal("init,exec:a,exec:b,shutdown", worker.Joined);
	}

	[Fact]
	public void FalseFromExecuteEndsTheThreadUnlessAResetIsNeededAndSucceeds()
	{
		var worker = new Worker { ExecuteResult = false, ResetNeeded = true, ResetResult = true };
		var thread = new TemplateThread { Worker = worker, SyncroTimeout = TimeSpan.FromMilliseconds(10) };
		Assert.True(thread.Start());
		WaitUntil(() => !thread.IsAlive);
		Assert.False(thread.IsAlive);
		Assert.Equal("init,exec:,reset,exec:,shutdown", worker.Joined);
	}

	[Fact]
	public void StartAnswersFalseWhenInitializeFails()
	{
		var worker = new Worker { InitResult = false };
		var thread = new TemplateThread { Worker = worker };
		Assert.False(thread.Start());
		WaitUntil(() => !thread.IsAlive);
		Assert.Equal("init", worker.Joined);
	}
}
