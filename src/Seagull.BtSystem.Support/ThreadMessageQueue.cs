using System.Collections.Generic;
using System.Threading;

namespace Seagull.BtSystem.Support
{
	/// <summary>
	/// A queue between threads. MessageAvailable stays set while messages wait, so a TemplateThread
	/// waiting on it runs Execute until the queue is empty.
	/// </summary>
	public class ThreadMessageQueue<T>
	{
		private readonly Queue<T> m_queue = new Queue<T>();
		private readonly ManualResetEvent m_available = new ManualResetEvent(false);

		public WaitHandle MessageAvailable
		{
			get { return m_available; }
		}

		public void Send(T message)
		{
			lock (m_queue)
			{
				m_queue.Enqueue(message);
				m_available.Set();
			}
		}

		/// <summary>
		/// The oldest message, or null (default) when none waits.
		/// </summary>
		public T Receive()
		{
			lock (m_queue)
			{
				T message = m_queue.Count > 0 ? m_queue.Dequeue() : default(T);
				if (m_queue.Count == 0)
					m_available.Reset();
				return message;
			}
		}

		public void Clear()
		{
			lock (m_queue)
			{
				m_queue.Clear();
				m_available.Reset();
			}
		}
	}
}
