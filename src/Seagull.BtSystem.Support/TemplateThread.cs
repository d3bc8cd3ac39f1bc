using System;
using System.Collections.Generic;
using System.Threading;

namespace Seagull.BtSystem.Support
{
	/// <summary>
	/// The work a TemplateThread runs. Execute returning false ends the thread, unless NeedsReset
	/// is set and Reset succeeds. Exceptions thrown by the worker go to OnException.
	/// </summary>
	public interface IThreadWorker
	{
		bool NeedsReset { get; }
		bool Initialize(TemplateThread context);
		bool Execute(TemplateThread context);
		bool Reset(TemplateThread context);
		bool Shutdown(TemplateThread context);
		void OnException(Exception ex);
	}

	/// <summary>
	/// A background thread that calls its worker's Initialize once, then Execute each time one of
	/// its wait handles is set or SyncroTimeout passes (never, when left infinite), and Shutdown when
	/// it ends.
	/// </summary>
	public class TemplateThread
	{
		private readonly ManualResetEvent m_shutdown = new ManualResetEvent(false);
		private readonly List<WaitHandle> m_handles = new List<WaitHandle>();
		private readonly List<WaitHandle> m_shutdownHandles = new List<WaitHandle>();
		private Thread m_thread;
		private bool m_initialized;
		private ManualResetEvent m_started;

		public IThreadWorker Worker { get; set; }

		public TimeSpan SyncroTimeout { get; set; } = Timeout.InfiniteTimeSpan;

		/// <summary>
		/// The handle that woke the thread for the current Execute; null after a timeout.
		/// </summary>
		public WaitHandle TriggeredHandle { get; private set; }

		public bool IsAlive
		{
			get { return m_thread != null && m_thread.IsAlive; }
		}

		/// <summary>
		/// Adds a handle that wakes the thread. A shutdown handle ends the thread when set.
		/// </summary>
		public void AddWaitHandle(WaitHandle handle, bool shutdown)
		{
			lock (m_handles)
			{
				m_handles.Add(handle);
				if (shutdown)
					m_shutdownHandles.Add(handle);
			}
		}

		public bool ShutdownSignaled()
		{
			return m_shutdown.WaitOne(0);
		}

		/// <summary>
		/// Starts the thread and returns what the worker's Initialize answered.
		/// </summary>
		public bool Start()
		{
			if (IsAlive)
				return true;
			if (Worker == null)
				return false;
			m_shutdown.Reset();
			m_initialized = false;
			using (m_started = new ManualResetEvent(false))
			{
				m_thread = new Thread(Run);
				m_thread.IsBackground = true;
				m_thread.Name = Worker.GetType().Name;
				m_thread.Start();
				m_started.WaitOne();
			}
			return m_initialized;
		}

		/// <summary>
		/// Asks the thread to end and waits for it; false when it has not ended within timeout.
		/// </summary>
		public bool Stop(TimeSpan timeout)
		{
			m_shutdown.Set();
			Thread thread = m_thread;
			if (thread == null || thread == Thread.CurrentThread)
				return true;
			return thread.Join(timeout);
		}

		private void Run()
		{
			IThreadWorker worker = Worker;
			m_initialized = Call(worker, () => worker.Initialize(this));
			m_started.Set();
			if (!m_initialized)
				return;
			while (true)
			{
				WaitHandle[] handles;
				lock (m_handles)
				{
					handles = new WaitHandle[m_handles.Count + 1];
					handles[0] = m_shutdown;
					m_handles.CopyTo(handles, 1);
				}
				int index = WaitHandle.WaitAny(handles, SyncroTimeout);
				if (index == 0)
					break;
				TriggeredHandle = index == WaitHandle.WaitTimeout ? null : handles[index];
				lock (m_handles)
				{
					if (m_shutdownHandles.Contains(TriggeredHandle))
						break;
				}
				bool ok;
				try
				{
					ok = worker.Execute(this);
				}
				catch (Exception ex)
				{
					worker.OnException(ex);
					ok = true;
				}
				if (!ok && !(worker.NeedsReset && Call(worker, () => worker.Reset(this))))
					break;
			}
			Call(worker, () => worker.Shutdown(this));
		}

		private static bool Call(IThreadWorker worker, Func<bool> step)
		{
			try
			{
				return step();
			}
			catch (Exception ex)
			{
				worker.OnException(ex);
				return false;
			}
		}
	}
}
