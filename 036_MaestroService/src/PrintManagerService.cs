/*
 * Defines the database-connection and peer-identifier enums, a disposable holder for network data
 * set update arguments, and a remotable service that passes most calls on to static MaestroService
 * members. Network data requests are answered by MaestroService and then merged with data sets
 * injected per source key. The injected sets live in a static dictionary shared by every instance.
 * Each print script call runs in a fresh interpreter and turns the errors it collects into an
 * exception. File calls validate and translate paths through FileTransfer before touching the
 * disk, and event calls are forwarded to the global event router.
 */
using System;
using System.IO;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Runtime.Remoting;
using System.Net.Sockets;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;

using Maestro;
using Maestro.Library.Networking;

namespace Maestro.Service
{
	public enum DBConnectionType
	{
		Invalid,
		SQLConnection_DedicatedServer,
		SQLConnection_Local,
		OLEDBConnection
	};

	public enum PeerIdentifierType
	{
		byName = 0,
		byIpAddress = 1
	}

	/// <summary>
	/// Bundles the arguments of a network data set update; disposing it also disposes the wrapped
	/// NetworkDataSet, so the holder owns that data set.
	/// </summary>
	public class UpdateNetworkDataSetParameters : IDisposable
	{
		private NetworkDataSet _networkDataSet;
		private NetworkDataType _networkDataType;
		private Hashtable _filterProperties;
		private Boolean _alreadyDisposed;

		public UpdateNetworkDataSetParameters(NetworkDataSet nds, NetworkDataType dataType, Hashtable filterProperties)
		{
			_networkDataSet = nds;
			_networkDataType = dataType;
			_filterProperties = filterProperties;
		}

		#region IDisposable Members
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		~UpdateNetworkDataSetParameters()
		{
			Dispose(false);
		}

		/// <summary>
		/// The data set is released only on an explicit Dispose call, never from the finalizer, and
		/// the flag turns every later call into a no-op.
		/// </summary>
		protected virtual void Dispose(Boolean disposing)
		{
			if (!_alreadyDisposed)
			{
				if (disposing)
				{
					// Release all managed resources. 
					_networkDataSet.Dispose();
				}

				_alreadyDisposed = true;
			}
		}
		#endregion

		#region Read Only Properties

		public NetworkDataSet NetworkDataSet
		{
			get { return _networkDataSet; }
		}

		public NetworkDataType NetworkDataType
		{
			get { return _networkDataType; }
		}

		public Hashtable FilterProperties
		{
			get { return _filterProperties; }
		}
	#endregion
	}

	public class PrintManagerService : MarshalByRefObject, IPrintManager
	{
		/// <summary>
		/// Static, so data injected through any instance is seen by all of them; keyed by source,
		/// so a second injection with the same source replaces the first.
		/// </summary>
		static Dictionary<String, DataSet> _injectedDataSets;

		public PrintManagerService()
		{
			// Created by the first instance only; later instances reuse the existing dictionary
			// and its contents.
			if (_injectedDataSets == null)
			{
				_injectedDataSets = new Dictionary<String, DataSet>();
			}
		}

		/// <summary>
		/// Gets the protocol version of the API to support client's compatibility checking
		/// </summary>
		public String GetProtocolVersion()
		{
			return MaestroService.ProtocolVersion;
		}

		/// <param name="dataType"></param>
		/// <param name="filterProperties"></param>
		public DataSet GetNetworkDataSet(NetworkDataType dataType, Hashtable filterProperties)
		{
			NetworkDataSet networkDataSet = MaestroService.GetNetworkDataSet(dataType, filterProperties);
			// An empty set is created only when something is waiting to be merged; with no
			// injections, a null result from MaestroService is returned as null.
			if (networkDataSet == null && _injectedDataSets.Count > 0)
			{
				networkDataSet = new NetworkDataSet();
			}
			MergeInjectedDataSets(networkDataSet);
			return networkDataSet;
		}

		/// <param name="nds"></param>
		/// <param name="dataType"></param>
		/// <param name="properties"></param>
		public void UpdateNetworkDataSet(DataSet nds, NetworkDataType dataType, Hashtable properties)
		{
			MaestroService.UpdateNetworkDataSet(nds, dataType, properties);
		}

		void MergeInjectedDataSets(NetworkDataSet ds)
		{
			if (_injectedDataSets.Count > 0)
			{
				if (ds == null)
				{
					ds = new NetworkDataSet();
				}

				// Each injected set is merged into the same data set object that GetNetworkDataSet
				// returns, so the caller sees service data plus all injections.
				foreach (var injectedDataSet in _injectedDataSets.Values)
				{
					ds.MergeExternal(injectedDataSet);
				}
			}
		}

		public void InjectDataSet(String source, DataSet ds)
		{
			// A null data set withdraws the source's injection, and removing an unknown source
			// does nothing; otherwise the entry is added or overwritten.
			if (ds == null)
			{
				_injectedDataSets.Remove(source);
			}
			else
			{
				_injectedDataSets[source] = ds;
			}
		}

		/// <summary>
		/// Executes a generic print scipt
		/// </summary>
		public void ExecutePrintScript(Byte[] script)
		{
			try
			{
				PrintScriptInterpreter interpreter = new PrintScriptInterpreter();
				interpreter.Execute(script);
				// The interpreter gathers errors instead of throwing them, so they are collected
				// here into one PrintScriptFailException that carries the whole list.
				if (interpreter.HasExceptions() == true)
				{
					PrintScriptFailException exception = new PrintScriptFailException();
					exception.Exceptions = interpreter.Exceptions;
					throw (exception);
				}
			}
			catch(Exception ex)
			{
				// Every failure, including the wrapped script errors, is traced when error tracing
				// is on and then rethrown with its original stack trace.
				if (MaestroService.TraceLevelSwitch.TraceError)
				{
					Trace.TraceError("PrintManagerService.ExecutePrintScript   Exception message: {0}\n", ex.Message);
				}
				throw;
			}
		}

		/// <summary>
		/// Executes a print script with arguments
		/// </summary>
		/// <param name="script">the script encoded in bytes</param>
		/// <param name="variables">the argument string literal</param>
		public void ExecutePrintScript(Byte[] script, ref StringDictionary variables)
		{
			try
			{
				PrintScriptInterpreter interpreter = new PrintScriptInterpreter();
				// Variables are passed in before execution and copied back into the ref argument
				// before the error check, so the reassignment happens even when the script reports
				// errors.
				interpreter.Variables = variables;
				interpreter.Execute(script);
				variables = interpreter.Variables;
				if (interpreter.HasExceptions() == true)
				{
					PrintScriptFailException exception = new PrintScriptFailException();
					exception.Exceptions = interpreter.Exceptions;
					throw (exception);
				}
			}
			catch (Exception ex)
			{
				if (MaestroService.TraceLevelSwitch.TraceError)
				{
					Trace.TraceError("PrintManagerService.ExecutePrintScript   Exception message: {0}\n", ex.Message);
				}
				throw;
			}
		}


		/// <param name="peers"></param>
		public void DetectPeers(StringCollection peers)
		{
			MaestroService.serviceMonitor.DetectPeers(peers);
		}

		/// <param name="peers"></param>
		public void ForgetPeers(StringCollection peers)
		{
			MaestroService.serviceMonitor.ForgetPeers(peers);
		}

		public Hashtable GetPeerIdentification()
		{
			return MaestroService.serviceMonitor.GetPeerIdentification();
		}

		public String GetDatabaseConnection()
		{
			String connectionString;
			Int32 settingsVersion;

			// One call returns both the connection string and the settings version; this getter
			// keeps the string, and GetSettingsVersion keeps the version.
			MaestroService.maestroSettings.GetDatabaseConnection(out connectionString, out settingsVersion);

			return connectionString;
		}	

		/// <param name="dbConnection"></param>
		public void SetDatabaseConnection(String dbConnection)
		{
			try
			{
				// Any failure other than DatabaseConnectionStringException is turned into one that
				// keeps only the message, so callers handle a single exception type.
				MaestroService.SetDatabaseConnection(dbConnection);
			}
			catch (DatabaseConnectionStringException)
			{
				throw;
			}
			catch (Exception ex)
			{
				throw new DatabaseConnectionStringException(ex.Message);
			}
		}


		public int GetSettingsVersion()
		{
			String connectionString;
			Int32 settingsVersion;

			MaestroService.maestroSettings.GetDatabaseConnection(out connectionString, out settingsVersion);

			return settingsVersion;
		}


		/// <param name="fileTransferObject"></param>
		public void PutFile(FileTransfer fileTransferObject)
		{
			// Validation runs before path translation, and the target directory is created if it
			// is missing, so a file can be saved into a new folder.
			fileTransferObject.ValidatePutFile();

			string expandedFilepath = fileTransferObject.TranslateFilePath();
			
			// Create directory as needed.
			FileInfo	fileInfo	= new FileInfo(expandedFilepath);
			DirectoryInfo directoryInfo = new DirectoryInfo(fileInfo.DirectoryName);
			if(!directoryInfo.Exists)
				directoryInfo.Create();
			
			// Save the File
			fileTransferObject.SaveLocalFile(expandedFilepath);
		}


		/// <summary>
		/// Gets a file.
		/// </summary>
		/// <param name="fileTransferObject"></param>
		public void GetFile(ref FileTransfer fileTransferObject)
		{
			// The object comes in by ref, and the loaded content goes back to the caller on that
			// same object.
			fileTransferObject.ValidateGetFile();

			fileTransferObject.LoadLocalFile(fileTransferObject.TranslateFilePath());
		}


		/// <summary>
		/// Deletes the Requested File
		/// </summary>
		/// <param name="path"></param>
		public void DeleteFile(String path)
		{
			// An invalid path raises InvalidFileTransferPathException, while a valid path to a
			// file that doesn't exist raises FileNotFoundException.
			if (FileTransfer.IsPathValid(path))
			{
				String expandedFilepath = FileTransfer.ExpandPath(path);

				if (File.Exists(expandedFilepath))
				{
					File.Delete(expandedFilepath);
				}
				else
				{
					throw( new FileNotFoundException());
				}
			}
			else
			{
				InvalidFileTransferPathException	invalidRemotePath = new InvalidFileTransferPathException();

				throw( invalidRemotePath);
			}
		}

		public void RouteEvent(int messageID, byte[] eventXml)
		{
			MaestroService.globalEventRouter.Event(messageID, eventXml);
		}

		public void RouteEvent(List<EventMessage> eventMessages)
		{
			// Messages are forwarded in list order; if one call throws, the loop stops and the
			// remaining messages are not routed.
			foreach (var eventMessage in eventMessages)
			{
				MaestroService.globalEventRouter.Event(eventMessage.MessageID, eventMessage.EventMessageData);
			}
		}
	}
}
