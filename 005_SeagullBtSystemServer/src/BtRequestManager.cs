/*
 * Sends XML command requests to an engine set chosen at startup, and manages the temporary format
 * files those requests use. A lazily created single instance, guarded by a lock, holds the
 * engines, a request controller and a map of temp format paths. Execute registers each request
 * GUID with the controller while the engine runs it, and can save the request and response text to
 * a time-stamped folder. CreateTempFormat inflates a compressed format into the format directory
 * and GetTempFormat looks one up; both reset the controller's idle timer. When that timer fires,
 * or on StopAndAbortAll, tracked files are deleted if deletion is enabled.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.IO.Compression;

using Seagull.BtSystem.DataAccess;
using Seagull.BtSystem.Diagnostics;
using Seagull.BtSystem.Support;

using Seagull.BtSystem.BtStringResources;

namespace Seagull.BtSystem.Server
{
	/// <summary><para>This class manages the sending of requests to the BarTender
	/// engine (through one of the "engine" classes) and the capture of the output
	/// of the BarTender engine.</para>
	/// </summary>
	public class BtRequestManager
	{
		public const string XmlRequestVersion = "2.0";

		#region Singleton class pattern

		// we must expose this object as a "Singleton".
		private static BtRequestManager m_instance = null;
		// This object is required for thread-safe locking.
		private static Object m_instanceLock = new Object();
		// This is the "singleton" instance property accessor.
		public static BtRequestManager Instance
		{
			get
			{
				// The lock makes the null check and the creation one step, so concurrent first
				// callers all get the same instance.
				lock (m_instanceLock)
				{
					if (m_instance == null)
					{
						m_instance = new BtRequestManager();
					}
					return m_instance;
				}
			}
		}
        // This can be used by Data Service Controller's Stop() OnStop() service functions
        // to shut down the singleton instance without invoking constructor.
        public static void Stop()
        {
            // This takes the same lock as Instance, so it cannot race a first creation. It does
            // nothing if no instance exists, so stopping never constructs one, and any exception
            // is swallowed so shutdown carries on.
            lock (m_instanceLock)
            {
                if (m_instance != null)
                {
                    try
                    {
                        m_instance.StopAndAbortAll();
                    }
                    catch { }
                }
            }
        }
		#endregion // Singleton class pattern

		BtEngines m_engines;
		/// <summary>
		/// Tracks in-flight request GUIDs and raises IdleTimeout after the configured request
		/// manager timeout.
		/// </summary>
		BtRequestsController<string> m_controller;

		/// <summary>
		/// Keys are full paths of temp formats to delete later, and values are always null. It is
		/// filled only when deletion is enabled, and the dictionary is also the lock object for all
		/// temp format access.
		/// </summary>
		Dictionary<string, Object> m_tempFormats;
		string m_formatDir;
		bool m_deleteFormats = false;
		/// <summary>
		/// When true, the file name comes from the caller's base name, so an existing file is
		/// reused; otherwise each call gets a timestamp name.
		/// </summary>
		bool m_reuseFormats = false;

		#region Constructor

		private BtRequestManager()
		{
			// This lock serialises writes of the saved request and response copies.
			m_lock = new Object();	// for exclusion
            // use the BarTender SDK engines or the direct engines?
            if (ServiceProperties.DataServiceSettings.UseBarTenderSDK)
            {
                m_engines = new BtEnginesSdk();
            }
            else
            {
                m_engines = new BtEnginesDirect();
            }
			m_tempFormats = new Dictionary<string, Object>();
			m_formatDir = ServiceProperties.DataServiceSettings.TempFormatDirectory;
			m_deleteFormats = ServiceProperties.DataServiceSettings.DeleteTempFormats;
			m_reuseFormats = ServiceProperties.DataServiceSettings.ReuseTempFormats;
			// A configured directory is created if needed; when none is configured,
			// Utils.GetTempPath fills m_formatDir through the ref argument.
			if (!string.IsNullOrEmpty(m_formatDir))
			{
				Directory.CreateDirectory(m_formatDir);
			}
			else
			{
				Seagull.BtSystem.Support.Utils.GetTempPath(ref m_formatDir);
			}
			m_controller = new BtRequestsController<string>(ServiceProperties.DataServiceSettings.RequestManagerTimeout);
			// This subscription is what ties idle time to temp format cleanup.
			m_controller.IdleTimeout += new EventHandler(m_controller_IdleTimeout);
		}
		#endregion // Constructor


        /// <summary>
        /// <para>Passes the contents of XML to 
        /// the BarTender engine and returns its response and algorithm implemented in 
        /// the BarTender engine.</para>
        /// </summary>
        /// <param name="xml">XML with BarTender commands.</param>
        /// <returns>BtRequestResult instance. </returns>
        /// <seealso cref="PmtMessage"/>
		public BtRequestResult Execute(string xml)
		{
			return Execute(xml, Guid.NewGuid());
		}

		private object m_lock;

        // Allows the calling dll to provide an external guid.
		public BtRequestResult Execute(string xml, Guid requestGuid)
		{
			BtRequestResult result = null;

			// An empty GUID is replaced so the controller key stays distinct per request.
			if (requestGuid == Guid.Empty) // caller should have always generated it, but just in case...
			{
				requestGuid = Guid.NewGuid();
			}

			// Save off the request if necessary.
			string requestDir = ServiceProperties.DataServiceSettings.XmlRequestDirectory;
			string timeString = String.Empty;

			if (!String.IsNullOrEmpty(requestDir))
			{
				DateTime dt = DateTime.Now;
				// timeString is computed once, so the request and the response land in the same
				// folder, named to a ten-thousandth of a second.
				timeString = dt.ToString("yyMMdd_HH.mm.ss.ffff");

				lock (m_lock)
				{
					try
					{
						if (!string.IsNullOrEmpty(xml))
						{
				            // A fixed token is removed only from the saved copy; the engine still
				            // receives the original xml.
				            string cleanXml = xml.Replace("{F2CD0103-0CF0-4c78-B301-959FD73213C5}", "");
				            string requestDirectory = requestDir + "\\" + timeString + "\\";
				            Directory.CreateDirectory(requestDirectory);
				            StreamWriter textWriter = new StreamWriter(requestDirectory + "Request.xml.txt", false, Encoding.Unicode);
				            textWriter.Write(cleanXml);
				            textWriter.Close();
						}
	        		}
					catch (Exception e)
					{
						DataServiceTrace.TraceError(MsgNum.kMsgCode___COULDNT_SAVE_XML_REQUEST,
							DataServiceTrace.CategoryBtSystemService,
							BtStrings.IDS_COULDNT_SAVE_XML_REQUEST + ": ", e);
					}
				}
			}

			// Execute the command
			try
			{
				// The GUID stays registered with the controller for the length of the engine call.
				// If the engine throws, the Remove call is skipped.
				m_controller.Add(requestGuid, null);
				result = m_engines.Execute(xml, requestGuid);
				m_controller.Remove(requestGuid);
			}
			catch (Exception lastEx)
			{
				// Failures are traced at verbose level only, and result stays null and is returned
				// as is.
				string errorMessage = string.Format(BtStrings.IDS_REQUEST_FAILED, BtStrings.IDS_DATASERVICE_NAME, BtStrings.IDS_BARTENDER)
									  + ": " + DataServiceTrace.ExceptionCompositeMessage(lastEx);
				DataServiceTrace.TraceVerbose(MsgNum.kMsgCode___FAILED_REQUEST, DataServiceTrace.CategoryBtSystemService, errorMessage);
			}

			// Save off the response if necessary.
			if (!string.IsNullOrEmpty(requestDir))
			{
				lock (m_lock)
				{
					try
					{
						if (!string.IsNullOrEmpty(result.Response))
						{
							string responseDir = requestDir + "\\" + timeString + "\\";
							Directory.CreateDirectory(responseDir);
							StreamWriter textWriter = new StreamWriter(responseDir + "Response.xml.txt", false, Encoding.Unicode);
							textWriter.Write(result.Response);
							textWriter.Close();
						}
					}
					catch (Exception e)
					{
						DataServiceTrace.TraceError(MsgNum.kMsgCode___COULDNT_SAVE_XML_REQUEST,
							DataServiceTrace.CategoryBtSystemService,
							BtStrings.IDS_COULDNT_SAVE_XML_REQUEST + ": ", e);
					}
				}
			}

			return result;
		}

		/// <summary>Aborts the specified job.</summary>
		/// <param name="requestGuid">Specific Guid for job to be aborted.</param>
		public void Abort(Guid requestGuid)
		{
			// This forwards straight to the engines and leaves the controller untouched.
			m_engines.Abort(requestGuid);
		}


		public void StopAndAbortAll()
		{
			// Temp formats are deleted last, after the engines have been stopped.
			m_controller.Clear();
			m_engines.StopAndAbortAll();
			DeleteTempFormats();
		}


		/// <summary>
		/// A path is returned only if it is tracked in m_tempFormats, and that map is filled only
		/// when deletion is enabled. So with deletion off this returns empty even if the file
		/// exists. An escaping name makes PathFromFilename throw, and the catch then returns the
		/// still-empty path.
		/// </summary>
		public string GetTempFormat(string baseFilename)
		{
			m_controller.ResetTimer();
			string path = "";
			lock (m_tempFormats)
			{
				try
				{
					path = PathFromFilename(baseFilename);
					if (m_tempFormats.ContainsKey(path))
					{
						return path;
					}
					else
					{
						return String.Empty;
					}
				}
				catch { }
			}
			return path;
		}

		/// <summary>
		/// With reuse on, a base name such as Label1 maps to m_formatDir\Label1.btw; if that file
		/// exists, the blob is ignored. Any failure is traced and the method returns an empty
		/// string.
		/// </summary>
		public string CreateTempFormat(string baseFilename, byte[] formatBlob)
		{
			m_controller.ResetTimer();
			string fullPath = "";
			lock (m_tempFormats)
			{
				try
				{
					if (m_reuseFormats)
					{
						fullPath = PathFromFilename(baseFilename);
					}
					else
					{
						string tsString = DateTime.Now.ToString("yyMMdd_HH.mm.ss.ffff");
						fullPath = PathFromFilename(tsString);
					}

					if (!File.Exists(fullPath))
					{
						// decompress
						using (MemoryStream decompressedStream = new MemoryStream())
						{
							using (MemoryStream inputMemoryStream = new MemoryStream())
							{
								// The blob is read as raw deflate data, not gzip.
								inputMemoryStream.Write(formatBlob, 0, formatBlob.Length);
								inputMemoryStream.Position = 0;
								using (DeflateStream deflateStream = new DeflateStream(inputMemoryStream, CompressionMode.Decompress))
								{
									int bytesRead;
									byte[] bytes = new byte[100];
									while (true)
									{
										// The data is read in 100-byte chunks until Read returns
										// 0.
										bytesRead = deflateStream.Read(bytes, 0, 100);
										if (bytesRead == 0)
											break;
										decompressedStream.Write(bytes, 0, bytesRead);
									}
									deflateStream.Close();
								}
								inputMemoryStream.Close();
							}

							//Get size of decompressed data
							int outputByteSize = (int)(decompressedStream.Length);
							byte[] formatBytes = new byte[outputByteSize];
							decompressedStream.Position = 0;
							decompressedStream.Read(formatBytes, 0, outputByteSize);
							decompressedStream.Close();

							// write decompressed format to file
							using (FileStream s = new FileStream(fullPath, FileMode.Create))
							{
								s.Write(formatBytes, 0, formatBytes.Length);
								s.Close();
							}
						}
					}

					// The ContainsKey check stops Add from throwing when a reused path is created
					// twice.
					if (m_deleteFormats
						&& !m_tempFormats.ContainsKey(fullPath))
					{
						m_tempFormats.Add(fullPath, null);
					}
				}
				catch (Exception e)
				{
					DataServiceTrace.TraceError(MsgNum.kMsgCode___CANNOT_CREATE_TEMPORARY_FORMAT_FILE,
						DataServiceTrace.CategoryBtSystemService,
						string.Format(BtStrings.IDS_CANNOT_CREATE_TEMPORARY_FORMAT_FILE, fullPath) + ": ", e);
					fullPath = String.Empty;
				}
			}
			return fullPath;
		}

		void DeleteTempFormats()
		{
			// This is a no-op when deletion is disabled, and nothing is tracked in that case
			// anyway.
			if (!m_deleteFormats)
			{
				return;
			}
			lock (m_tempFormats)
			{
				try
				{
					// If one delete throws, the loop stops and Clear is skipped, so every entry
					// stays tracked for the next cleanup attempt.
					foreach (object o in m_tempFormats.Keys)
					{
						File.Delete(o as String);
					}
					m_tempFormats.Clear();
				}
				catch { }
			}
		}

		string PathFromFilename(string baseFilename)
		{
			// The unresolved path is returned, but its resolved form must lie under the format
			// directory. For example, with m_formatDir C:\fmt, the name ..\x resolves to C:\x.btw,
			// fails the prefix test and throws. The trailing separator on baseDir keeps
			// C:\fmtOther from passing.
			string path = m_formatDir + "\\" + baseFilename + ".btw";
			string baseDir = Path.GetFullPath(m_formatDir);
			if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
			{
				baseDir += Path.DirectorySeparatorChar;
			}
			string resolved = Path.GetFullPath(path);
			if (!resolved.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
			{
				throw new ArgumentException("Format file name must stay within the format directory.", "baseFilename");
			}
			return path;
		}

		#region Request Controller Events

		/// <summary>
		/// This runs when the controller reports idle time past its timeout.
		/// </summary>
		private void m_controller_IdleTimeout(object sender, EventArgs e)
		{
			// delete temp format files
			DeleteTempFormats();
		}

		#endregion // Request Controller Events
	}

	/// <summary>
	/// Carries the engine's messages and response text back to the caller of Execute.
	/// </summary>
	public class BtRequestResult
	{

		#region public properties
		PmtMessage[] m_messages;
		public PmtMessage[] Messages { get { return m_messages; } set { m_messages = value; } }

		string m_response;
		public string Response { get { return m_response; } set { m_response = value; } }
		#endregion public properties
	}
}
