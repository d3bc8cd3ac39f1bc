using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Xunit;

namespace Seagull.BtSystem.Server.Tests
{
	/// <summary>
	/// A job queue that spills to disk (ThreadQueueSizeInRam bytes in memory), stopped and started
	/// again as one instance.
	/// </summary>
	public class JobThreadTests
	{
		[Serializable]
		class Item : IUserWorkItem
		{
			public int Id;
			public int Size;

			public int DataSize { get { return Size; } }
			public bool Complete { get { return true; } }
			public bool IsInRetryMode { get { return false; } }
			public int RetryCount { get { return 0; } }
			public TimeSpan RetryTimeout { get; set; }
			public int RetryLimit { get; set; }
			public bool RetryLimitExceeded { get { return false; } }
			public Exception OpException { get { return null; } }
			public WaitCallback GetCallback() { return null; }
		}

		static readonly List<int> s_done = new List<int>();
		static readonly ManualResetEvent s_gate = new ManualResetEvent(false);

		static void Process(object state)
		{
			s_gate.WaitOne();
			lock (s_done)
				s_done.Add(((Item)state).Id);
		}

		[Fact]
		public void ItemSpilledAfterAStopAndStartIsProcessed()
		{
			string name = "TestQueue" + Guid.NewGuid().ToString("N");
			string cache = Path.Combine(ServiceHost.DataFolder, "Cache");
			int size = ServiceProperties.DataServiceSettings.ThreadQueueSizeInRam / 2;
			Directory.CreateDirectory(cache);
			JobThread queue = new JobThread(Process, name);
			try
			{
				// Three items fill the memory, the fourth waits on disk.
				for (int id = 1; id <= 4; id++)
					queue.QueueUserWorkItem(new Item { Id = id, Size = size });
				queue.Stop(TimeSpan.FromSeconds(2));

				queue.Start();
				queue.QueueUserWorkItem(new Item { Id = 5, Size = size });
				s_gate.Set();

				DateTime end = DateTime.Now.AddSeconds(10);
				while (DateTime.Now < end && s_done.Count < 5)
					Thread.Sleep(100);

				Assert.Equal(new[] { 1, 2, 3, 4, 5 }, s_done.ToArray());
			}
			finally
			{
				s_gate.Set();
				queue.Stop(TimeSpan.FromSeconds(2));
				foreach (string file in Directory.GetFiles(cache, name + ".*.eds"))
					File.Delete(file);
			}
		}
	}
}
