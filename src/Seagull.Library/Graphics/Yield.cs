using System;
using System.Threading;
using System.Windows.Threading;

namespace Seagull.Library.Graphics
{
	public static class Yield
	{
		/// <summary>
		/// Waits on the UI thread while letting the dispatcher run queued work (layout, rendering,
		/// animations), so what was just changed shows during the wait.
		/// </summary>
		public static void Wait(int milliseconds)
		{
			DateTime end = DateTime.UtcNow.AddMilliseconds(milliseconds);
			while (DateTime.UtcNow < end)
			{
				DispatcherFrame frame = new DispatcherFrame();
				Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new DispatcherOperationCallback(delegate(object f) { ((DispatcherFrame)f).Continue = false; return null; }), frame);
				Dispatcher.PushFrame(frame);
				Thread.Sleep(10);
			}
		}
	}
}
