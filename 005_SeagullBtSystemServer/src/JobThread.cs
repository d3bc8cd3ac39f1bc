using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;

using Seagull.BarTender.Print;
using Seagull.BtSystem;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.Diagnostics;
using Seagull.BtSystem.Support;

namespace Seagull.BtSystem.Server
{
	/// <summary>
	/// Runs queued work items one at a time on a single background thread. When RAM limits are
	/// exceeded, items are appended to numbered ".eds" files in the cache directory and reloaded in
	/// file order once the in-memory queue drains.
	/// </summary>
	public sealed class JobThread : IDisposable
	{
		#region Internal classes
		/// <summary>
		/// Binary-serialized to disk. The callback and execution context are not serialized, so
		/// after a reload the callback is rebuilt from the work item and the context stays null.
		/// </summary>
		[Serializable]
		private class WaitQueueItem
		{
			[NonSerialized]
			public WaitCallback Callback;
			public IUserWorkItem WorkItem;
			[NonSerialized]
			public ExecutionContext Context;
		}
		#endregion

		private Queue<WaitQueueItem> m_queue = new Queue<WaitQueueItem>();
		/// <summary>
		/// File names of spilled batches, oldest first. While this list is non-empty, every new
		/// item goes to disk so that processing order is preserved.
		/// </summary>
		private List<string> m_hdQueue = new List<string>();
		private Semaphore m_workWaiting;
		private ManualResetEvent m_shutdownEvent;
		private Thread m_thread;

		private WaitCallback m_staticCallback;

		private string m_hdFileName = string.Empty;
		/// <summary>
		/// Number of the file currently being appended to. It starts at 1 because number 0 is
		/// reserved for the queue written by Save().
		/// </summary>
		private uint m_hdCurrentNumber = 1;
		private int m_maxJobsInRam;
		private int m_maxQueueSizeInRam = ServiceProperties.DataServiceSettings.ThreadQueueSizeInRam;
		/// <summary>
		/// Bytes of queued work items, tracked only when m_maxQueueSizeInRam &gt; 0.
		/// </summary>
		private int m_currentQueueSize;
		private int m_jobsInCurrendFile;
		private int m_dataSizeInCurrentFile;
		/// <summary>
		/// Configured value times 1,000,000, e.g. 500 gives 500,000,000 bytes. It stays 0 when
		/// caching is disabled, so only a full disk stops spilling.
		/// </summary>
		private long m_minHdFreeSpace;
		/// <summary>
		/// Set once the disk runs short so the warning is traced only once. Items arriving in this
		/// state are dropped.
		/// </summary>
		private bool m_losingData;

		public bool IsEmpty
		{
			get { lock (m_queue) { return (m_queue.Count == 0); } }
		}

		/// <summary>
		/// Reads Count without the lock, so the value may already be stale when it is used.
		/// </summary>
		public int QueueSizeNoLock
		{
			get { return m_queue.Count; }
		}

		private static readonly string m_cacheDirectory;
		private DriveInfo m_driveInfo;

		static JobThread()
		{
			// The fallback is the executable's directory. Either way the path ends with a
			// backslash because file names are appended to it directly.
			if (Utils.GetCachePath(ref m_cacheDirectory))
				m_cacheDirectory += @"\";
			else
				m_cacheDirectory = Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName) + @"\";
		}

		public JobThread(WaitCallback staticCallback, string hdFileName)
		{
			m_staticCallback = staticCallback;
			m_hdFileName = hdFileName;
			m_workWaiting = new Semaphore(0, Int32.MaxValue);
			m_shutdownEvent = new ManualResetEvent(false);
			// Free space is checked on the drive that holds the cache directory.
			m_driveInfo = new DriveInfo(Path.GetPathRoot(m_cacheDirectory));

			if (ServiceProperties.DataServiceOptions.Database.Cache.Enable)
				m_minHdFreeSpace = ((long)ServiceProperties.DataServiceOptions.Database.Cache.StopIfFreeDiskSpaceLessThan) * 1000 * 1000;
		}

		public void Dispose()
        {
			Dispose(true);
        }

		private void Dispose(bool disposing)
		{
			if (disposing && m_thread != null)
			{
				Stop(TimeSpan.FromSeconds(2));
				m_thread = null;
				GC.SuppressFinalize(this);
			}
		}

		public void Start()
		{
			// Load runs before the thread starts, so items left from a previous run are processed
			// ahead of new ones.
			Load();
			m_losingData = false;
			Resume();
		}

		public void Stop(TimeSpan ts)
		{
			Suspend(ts);
			// Suspend runs first so the worker is not taking items while Save serializes and
			// clears the queue.
			Save();
		}

		public void Suspend(TimeSpan ts)
		{
			try
			{
				m_shutdownEvent.Set();
				if (m_thread != null)
				{
					// Run checks the shutdown event only between items, so a long callback can
					// exceed the timeout and gets aborted.
					if (!m_thread.Join(ts))
						m_thread.Abort(); //mind as well it died than we wait for ever
					m_thread = null;
				}
			}
			catch (Exception ex) 
			{ 
				DataServiceTrace.TraceErrorNoDb(MsgNum.SuspendJobThreadError, DataServiceTrace.CategoryBtSystemService, ex); 
			}
		}

		public void Resume()
		{
			try
			{
				m_shutdownEvent.Reset();
				// A thread that was joined has already been set to null, so a fresh thread is
				// created here.
				if (m_thread == null)
				{
					m_thread = new Thread(new ThreadStart(Run));   //creates a new thread that calls Run
					m_thread.IsBackground = true;                  //don't keep the thread alive unless somethings waiting on it
				}
				m_thread.Start();
			}
			catch (Exception ex) 
			{ 
				DataServiceTrace.TraceErrorNoDb(MsgNum.ResumeJobThreadError, DataServiceTrace.CategoryBtSystemService, ex); 
			}
		}

		public void QueueUserWorkItem(IUserWorkItem workItem)
		{
			string errorText = null;

			//Insert WaitCallback and WorkItem into a queue item
			WaitQueueItem item = new WaitQueueItem();
			item.Callback = workItem.GetCallback();
			item.WorkItem = workItem;
			// The static callback overrides per-item callbacks in Run, so a null item callback is
			// allowed only when a static one exists.
			if (item.Callback == null && m_staticCallback == null)
				throw new ArgumentNullException("callback");

			lock (m_queue)
			{
				//If there is something on HD or memory left is not enough store data to HD
				if (m_hdQueue.Count > 0 || ((m_maxQueueSizeInRam > 0 && m_currentQueueSize > m_maxQueueSizeInRam) || (m_maxJobsInRam > 0 && m_queue.Count >= m_maxJobsInRam)))
				{
					// When this check fails the item is not queued at all.
					if (m_driveInfo.AvailableFreeSpace > m_minHdFreeSpace)
					{
						m_losingData = false;
						//max queue in bytes
						if (m_maxQueueSizeInRam > 0)
						{
							//bytes
							if (m_dataSizeInCurrentFile > m_maxQueueSizeInRam)
							{
								//switch to next file
								m_dataSizeInCurrentFile = 0;
								m_hdCurrentNumber++;
							}
						}
						//big enough queue
						else if (m_maxJobsInRam > 0 && m_jobsInCurrendFile >= m_maxJobsInRam)
						{
							//switch to next file
							m_jobsInCurrendFile = 0;
							m_hdCurrentNumber++;
						}

						// Example: name "Q" and number 3 give "Q.0000000003.eds". The fixed width
						// of 10 digits lets the ordinal sort in Load follow the numeric order.
						string fileName = m_hdFileName + '.' + m_hdCurrentNumber.ToString("D10") + ".eds";
						//open the file and serialize this job item to it
						Stream stream = File.Open(m_cacheDirectory + fileName, FileMode.Append);
						BinaryFormatter b = new BinaryFormatter();
						b.Serialize(stream, item);
						stream.Close();

						//do we have bytes
						if (m_maxQueueSizeInRam > 0)
						{
							//this is a new file put it in the list
							if (m_dataSizeInCurrentFile == 0)
								m_hdQueue.Add(fileName);
							//how many bytes left
							m_dataSizeInCurrentFile += workItem.DataSize;
						}
						//big enough queue
						else if (m_maxJobsInRam > 0)
						{
							//this is a new file put it in the list
							if (m_jobsInCurrendFile == 0)
								m_hdQueue.Add(fileName);

							m_jobsInCurrendFile++;
						}
					}
					//no space left on the disk - warn the user
					else if (!m_losingData)
					{
						errorText = BtStrings.IDS_NOT_ENOUGH_DISK_SPACE_TO_CACHE_INCOMING_MESSAGES;
						m_losingData = true;
					}
				}
				else
				{
					//put it into the queue
					m_queue.Enqueue(item);

					//if there is memory limit then measure the memory used by the queue
					if (m_maxQueueSizeInRam > 0)
						m_currentQueueSize += workItem.DataSize;

					//release the semaphore
					m_workWaiting.Release();
				}
			}

			if (errorText != null)
				DataServiceTrace.TraceErrorNoDb(MsgNum.NoMoreCachingError, errorText);
		}

		private void Run()
		{
			WaitQueueItem item = null;
			try
			{
				//did we get shutdown Event or there is something in the queue
				WaitHandle[] handles = new WaitHandle[] { m_shutdownEvent, m_workWaiting };
				PerformanceMsg perfMsg = new PerformanceMsg();
				PerformancePublisher perfResults = PerformancePublisher.Instance;
				bool bPublish = ServiceProperties.DataServiceSettings.PerformancePublish;
				int lastQueueSize = -1;
				perfMsg.ThreadID = Thread.CurrentThread.ManagedThreadId;
			
				for (; ; )
				{
					try
					{
						// The one-second timeout drives periodic performance updates while the
						// thread is idle.
						int handle = WaitHandle.WaitAny(handles, 1000, false);

						if (handle == WaitHandle.WaitTimeout)
						{
							if (bPublish)
							{
								//each second post quick update on the status, only when there is a change
								int newQueueSize = m_queue.Count;
								if (lastQueueSize != newQueueSize)
								{
									perfMsg.ItemsInQ = newQueueSize; 
									perfResults.PostResult(new PerformanceMsg(perfMsg));
									lastQueueSize = newQueueSize;
								}
							}
							
							continue;
						}

						//got shutdown event
						if (handle == 0)
							break;

						lock (m_queue)
						{
							//get the item from the queue for processing
							item = m_queue.Peek();
						}
					}
					catch (Exception ex)
					{
						DataServiceTrace.TraceError(MsgNum.JobThreadFindItemError, DataServiceTrace.CategoryBtSystemService, BtStrings.IDS_CANNOT_FIND_JOB_ITEM + ": ", ex);
						continue;
					}

					// Repeats the same item while it stays in retry mode. The wait semaphore is
					// not consumed again for it.
					for (; item != null; )
					{
						try
						{
							if (item.WorkItem != null && item.WorkItem.IsInRetryMode)
								Thread.Sleep(item.WorkItem.RetryTimeout);
							WaitCallback callback = m_staticCallback;

							//if no static callback then use the one from the user
							if (callback == null)
								callback = item.Callback;

							if (item.Context != null)
								ExecutionContext.Run(item.Context, delegate { callback(item.WorkItem); }, null);
							else
								callback(item.WorkItem);
						}
						catch (ThreadAbortException)
						{
							return;
						}
						catch (Exception ex)
						{
							DataServiceTrace.TraceError(MsgNum.JobItemError, DataServiceTrace.CategoryBtSystemService, BtStrings.IDS_JOB_ITEM_ERROR + ": ", ex);
						}
						PrintJobWorkItem printItem = item.WorkItem as PrintJobWorkItem;
						//see if worker is in retrying mode and job not complete - effectively sleep for a while and come back
						if (item.WorkItem != null && !item.WorkItem.Complete && item.WorkItem.IsInRetryMode)
						{
							if (null != printItem)
							{
								//track how many times we retried
								perfMsg.Retries++;
								//publish partial results
								if (bPublish)
									perfResults.PostResult(new PerformanceMsg(perfMsg));
							}
						}
						else
						{
							//let's publish performance results			
							if (null != printItem)
							{
								if (bPublish)
								{
									//calc complete jobs
									if (printItem.Complete)
									{
										perfMsg.JobsComplete += 1;
										perfMsg.LogTime += printItem.LogTime;
										perfMsg.DeserializeTime += printItem.DeserialTime;
										perfMsg.DbStoreTime += printItem.DbTime;
									}

									//always get jobs processed total
									perfMsg.JobsProcessed += 1;
									// Minus 1 because the current item has not been dequeued yet.
									perfMsg.ItemsInQ = this.m_queue.Count - 1;

									//publish results
									perfResults.PostResult(new PerformanceMsg(perfMsg));
								}
							}

							//item is processed or a permanent error occurred, remove it from the queue. Remove it in the lock statement as the Peek call above
							try
							{
								lock (m_queue)
								{
									m_queue.Dequeue();

									if (m_maxQueueSizeInRam > 0)
										m_currentQueueSize -= item.WorkItem.DataSize;
									item.WorkItem = null;
									item = null;

									//check if queue is empty and there is something on disk
									if (m_queue.Count == 0 && m_hdQueue.Count > 0)
									{
										// Reloading starts only once RAM is empty, because
										// Load(string) loads nothing into a non-empty queue.
										m_currentQueueSize = 0;
										//load first file
										string fileName = m_cacheDirectory + m_hdQueue[0];
										m_hdQueue.RemoveAt(0);

										Load(fileName);

										//clear stuff
										if (m_hdQueue.Count == 0)
										{
											m_dataSizeInCurrentFile = 0;
											m_jobsInCurrendFile = 0;
											// With no files left, numbering restarts at 1 and disk
											// caching may resume.
											m_hdCurrentNumber = 1;
											m_losingData = false;
										}
									}
								}
							}
							catch (Exception ex)
							{
								DataServiceTrace.TraceError(MsgNum.JobThreadRemoveItemError, DataServiceTrace.CategoryBtSystemService, BtStrings.IDS_CANNOT_FIND_JOB_ITEM + ": ", ex);
							}
						} //if worker can continue otherwise if-else
					} //for worker can continue
				} //for thread got exit signal
			}
			catch (ThreadInterruptedException)
			{
				//thread is shutting down, just fall out of Run()
			}
			catch (ThreadAbortException)
			{
				//thread is shutting down, just fall out of Run()
			}
		}

		public void Save()
		{
			//save the queue under file number 0
			Save(m_cacheDirectory + m_hdFileName + '.' + 0.ToString("D10") + ".eds");
		}

		public void Save(string fileName)
		{
			Exception e = null;
			lock (m_queue)
			{
				if (m_queue.Count > 0)
				{
					try
					{
						Stream stream = File.Open(fileName, FileMode.Create);
						BinaryFormatter b = new BinaryFormatter();
						foreach (WaitQueueItem item in m_queue)
						{
							b.Serialize(stream, item);
						}
						stream.Close();

						//clear q
						m_queue.Clear();
						m_currentQueueSize = 0;

						//clear semaphore
						while (m_workWaiting.WaitOne(0, false)) ;
					}
					catch (Exception ex)
					{
						e = ex;
					}
				}
			}

			//trace errors outside the lock..
			if (e != null)
				DataServiceTrace.TraceError(MsgNum.SaveJobThreadError, DataServiceTrace.CategoryBtSystemService, BtStrings.IDS_AN_ERROR_OCCURRED_WHILE_SAVING_THE_JOB_QUEUE + ": ", e);
		}

		public void Load()
		{
			Exception e = null;
			lock (m_queue)
			{
				try
				{
					//read stored files from this queue
					m_hdQueue.Clear();
					m_jobsInCurrendFile = 0;
					m_dataSizeInCurrentFile = 0;
					m_hdCurrentNumber = 1;
					DirectoryInfo di = new DirectoryInfo(m_cacheDirectory);
					// Also matches file 0 from Save, which sorts first and is therefore processed
					// first.
					FileInfo[] fis = di.GetFiles(m_hdFileName + ".*.eds");
					if (fis.Length > 0)
					{
						foreach (FileInfo fi in fis)
							m_hdQueue.Add(fi.Name);

						//not pretty but if there is more than maxnumber of files then there'll be a crack in the sequence of numbers. just 
						//sort the files in queue so the files with largest numbers are kept back in the queue
						m_hdQueue.Sort();

						// Parses the 10-digit number after "name." in the highest file so that new
						// spills continue after it.
						m_hdCurrentNumber = Convert.ToUInt32(m_hdQueue[m_hdQueue.Count - 1].Substring(m_hdFileName.Length + 1, 10)) + 1;

						//load first file to work on
						Load(m_cacheDirectory + m_hdQueue[0]);
						m_hdQueue.RemoveAt(0);
					}
				}
				catch (Exception ex)
				{
					e = ex;
				}
			}

			if (e != null)
				DataServiceTrace.TraceError(MsgNum.LoadJobThreadError, DataServiceTrace.CategoryBtSystemService, BtStrings.IDS_AN_ERROR_OCCURRED_WHILE_LOADING_THE_JOB_QUEUE + ": ", e);
		}

		public void Load(string fileName)
		{
			Exception e = null, e2 = null;
			lock (m_queue)
			{
				//load only if our queue is empty
				if (m_queue.Count == 0 && File.Exists(fileName))
				{
					try
					{
						Stream stream = File.Open(fileName, FileMode.Open);
						BinaryFormatter b = new BinaryFormatter();
						try
						{
							m_currentQueueSize = 0;
							//read objects until we reach EOF
							for (; ; )
							{
								// Each file holds a series of items. A SerializationException at
								// end of stream ends the loop.
								WaitQueueItem item = (WaitQueueItem)b.Deserialize(stream);
								item.Callback = item.WorkItem.GetCallback();
								m_currentQueueSize += item.WorkItem.DataSize; //tally data size
								m_queue.Enqueue(item);
							}
						}
						//expect the exception here - this breaks the loop above
						catch (SerializationException) { }
						catch (Exception ex)
						{
							e = ex;
						}

						// Releases one count per loaded item so the worker processes each of them.
						if (m_queue.Count > 0)
							m_workWaiting.Release(m_queue.Count);

						//close file
						stream.Close();
						// The file is deleted even after a partial read. Items loaded before the
						// error stay queued.
						File.Delete(fileName);
					}
					catch (Exception ex)
					{
						e2 = ex;
					}                    
				}
			}

			if (e != null)
				DataServiceTrace.TraceErrorNoDb(MsgNum.QueueLoadError, BtStrings.IDS_AN_ERROR_OCCURRED_WHILE_LOADING_THE_JOB_QUEUE, e);

			if (e2 != null)
				DataServiceTrace.TraceErrorNoDb(MsgNum.FileLoadError, BtStrings.IDS_AN_ERROR_OCCURRED_WHILE_LOADING_THE_JOB_QUEUE, e2);
		}
	}
}
