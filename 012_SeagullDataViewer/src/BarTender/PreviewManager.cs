using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Threading;
using Seagull.BtSystem;
using Seagull.BtSystem.UI;
using Seagull.BtSystem.Network;
using Seagull.BtSystem.Client;
using Seagull.BtSystem.Diagnostics;
using Seagull.BtSystem.Server;
using Seagull.BtSystem.Support;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.Reprint;

namespace Seagull.DataViewer.BarTender
{
	/// <summary>
	/// Contains all logic for generation and caching of preview to ensure
	/// maximum performance in multiple use scenarios.
	/// </summary>
	/// <remarks>
	/// We currently use the existing DS Reprint API to request a preview of a Label
	/// job from a printer.
	/// </remarks>
	internal class PreviewManager
	{
		/// <summary>
		/// Private member representing the timer used for periodic removal of
		/// unused previews from the local cache
		/// </summary>
		private System.Threading.Timer m_timer;
		/// <summary>
		/// Private member representing the persisted preview settings.
		/// </summary>
		private Settings m_settings;

		/// <summary>
		/// Constructor
		/// </summary>
		public PreviewManager()
		{
			//Create a new settings block:
			m_settings = new Settings();

			//Set up the timer to remove expired previews from our internal cache
			TimerCallback cb = new TimerCallback(PerformCleanup);
			// Fires first after one cleanup interval and then every interval, on a thread-pool
			// thread, so cleanup runs concurrently with the UI-thread methods below.
			m_timer = new System.Threading.Timer(cb, null, m_settings.AutoPreviewCleanupInterval,
				m_settings.AutoPreviewCleanupInterval);

			//Subscribe to the changed event of the database so that we can check if
			//our server has changed and therefore invalidate any previews in our cache
			DataAccess.XpoDbConnection.Instance.SessionChanged +=
				new DataAccess.DelegateXpoDbConnection(Instance_OnSessionChanged);
		}

		/// <summary>
		/// Any change of database session empties the cache, since cached previews may belong to a
		/// different server.
		/// </summary>
		private void Instance_OnSessionChanged(DataAccess.XpoDbConnection sender)
		{
			try
			{
				Flush();
			}
			catch {}
		}

		/// <summary>
		/// Removes all previews from the cache
		/// </summary>
		internal void Flush()
		{
			lock (m_previews) m_previews.Clear();
		}

		/// <summary>
		/// Function to determine whether a given label is already in our preview
		/// cache
		/// </summary>
		/// <param name="printedLabelId"></param>
		/// <returns></returns>
		internal LabelPreview GetPreview(int printedLabelId)
		{
			// Hashtable returns null for a missing key and the stored value is null while a
			// request is in flight, so both cases return null here.
			PreviewRequest req = m_previews[printedLabelId] as PreviewRequest;
			if (req != null)
			{
				// Marks the entry as used so the next cleanup pass keeps it; an entry survives
				// only if it is read at least once between two timer ticks.
				if (!req.Accessed)
				{
					req.Accessed = true;
				}
				return req.Preview;
			}
			else
				return null;
		}

		/// <summary>
		/// Removes any preview request associated with the specified label
		/// </summary>
		/// <param name="label"></param>
		public void RemoveFromCache(DataAccess.Label label)
		{
			// Removing a key that is not present does nothing in a Hashtable.
			lock (m_previews) m_previews.Remove(label.PrintedLabelID);
		}

		/// <summary>
		/// Function to request a preview of a printed label in the background
		/// </summary>
		/// <param name="label">The printed label to be previewed</param>
		/// <remarks>
		/// This is an asynchronous call with the result indicated by firing the
		/// PreviewReady event when complete
		/// </remarks>
		internal void RequestPreview(DataAccess.Label label)
		{
			try
			{
				//Check if the file is already in the cache:
				if (m_previews.ContainsKey(label.PrintedLabelID))
				{
					// A null value means a request for this label is still running; returning
					// without an event avoids starting a second worker, and the pending one will
					// raise PreviewReady.
					PreviewRequest existing = m_previews[label.PrintedLabelID] as PreviewRequest;

					if (existing == null)
						return;

					PreviewReadyEventArgs args = new PreviewReadyEventArgs();
					args.Label = label;
					args.Preview = existing.Preview;
					PreviewReady(this, args);
					return;
				}

				BackgroundWorker worker = new BackgroundWorker();
				worker.DoWork += new DoWorkEventHandler(previewWorker_DoWork);
				worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(previewWorker_Completed);
				// The null placeholder is added before the worker starts so repeated calls for the
				// same label are caught by the ContainsKey check above.
				lock (m_previews) m_previews.Add(label.PrintedLabelID, null);
				worker.RunWorkerAsync(label);				
			}
			catch (Exception) {}
		}

		private void previewWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			// Stays null only if allocation fails; the completed handler then throws on the null
			// and its catch swallows it, so no event fires.
			PreviewReadyEventArgs result = null;

			try
			{
				result = new PreviewReadyEventArgs();
				result.Preview = new LabelPreview();

				try
				{
					result.Label = e.Argument as DataAccess.Label;

					if (result.Label == null)
						throw new UiException(BtStrings.IDS_AN_INVALID_PRINTED_LABEL_WAS_SPECIFIED, MsgNum.IDSCR_NO_REPRINT_LABEL);

					//Retrieve the primary metadata we will need about the job:
					DataAccess.PreviewInfo jobInfo = DataAccess.XpoDbConnection.Instance.GetSession(false).GetObjectByKey<DataAccess.PreviewInfo>(result.Label.PrintJobID);

					// When no job record exists the result keeps an empty preview, and the
					// completed handler reports it as an unknown failure.
					if (jobInfo != null)
					{
						//Create a peer to contact the server:
						Peer peer = new Peer(jobInfo.ServerName, jobInfo.ServerDomain, !string.IsNullOrEmpty(jobInfo.ServerDomain), null);

						//Once we have the info required for the preview, we currently fire off a call to
						//the 'Reprint' API on the server with a request for a preview
						ServerStatelessConnection connection = ReprintSupport.GetConnection(peer);
						if (connection == null)
						{
							throw new UiException(String.Format(BtStrings.IDS_PREVIEW_ERROR_CONNECT, BtStrings.IDS_BARTENDER, BtStrings.IDS_DATASERVICE_NAME, jobInfo.ServerName),
								MsgNum.IDSCR_CONNECT_ERROR);
						}

						// Issue a validation call to the server first, ensuring that local
						// information matches that on the server:
						string validation = ReprintSupport.Validate(connection, jobInfo.PrintJobID, Guid.NewGuid());
						
						// An empty validation reply counts as no response; Deserialize is never
						// reached with it.
						if (string.IsNullOrEmpty(validation))
						{
							string msg = String.Format(BtStrings.IDS_REPRINT_ERROR_NO_RESPONSE, BtStrings.IDS_DATASERVICE_NAME);
							throw new UiException(msg, MsgNum.IDSCR_REPRINT_ERROR);
						}

						XmlValidationResult valid = XmlValidationResult.Deserialize(validation);
						
						// The checks run in this order, so the first failing condition decides
						// which message the user sees.
						if (!valid.ReprintAllowed)
						{
							throw new UiException(String.Format(BtStrings.IDS_PREVIEW_DENY, BtStrings.IDS_DATASERVICE_NAME), MsgNum.IDSCR_NOT_PERMITTED);
						}

						if (!valid.HasLabelData)
						{
							throw new UiException(BtStrings.IDS_UNABLE_TO_REPRINT_NO_LABEL_DATA, MsgNum.IDSCR_NO_LABEL_DATA);
						}

						//If the format has to be sent but does not exist on the server,
						//the request has to be retried:
						if (valid.SendFormat && !valid.Exists)
						{
							// Handled separately below: sets RetryRequest and returns without
							// building any error message.
							throw new RetryRequestException();
						}

						if (!valid.Exists)
						{
							throw new UiException(BtStrings.IDS_VALIDATE_FILE + ". \r\n\r\n" + BtStrings.IDS_LABEL_FORMAT + ": \r\n'" + jobInfo.FormatPath + "'", MsgNum.IDSCR_VALIDATE_FAILED);
						}

						if (valid.ChecksumDiff != null)
						{
							throw new UiException(BtStrings.IDS_THE_ORIGINAL_LABEL_FORMAT_FILE_HAS_BEEN_MODIFIED + ". \r\n\r\n" + BtStrings.IDS_LABEL_FORMAT + ": \r\n'" + jobInfo.FormatPath + "'", MsgNum.IDSCR_CHECKSUM_MISMATCH);
						}

						// A DatabasePathNotFound flag stops the request; other flagged objects
						// do not prevent the preview.
						if (valid.FlaggedObjects != null)
						{
							foreach (FlaggedObjectType flagged in valid.FlaggedObjects)
							{
								if (flagged.Message == FlaggedObjectType.ObjectFlagType.DatabasePathNotFound)
								{
									throw new UiException(BtStrings.IDS_PREVIEW_VALIDATE_DATA_SOURCED_PICTURE + ". \r\n\r\n" + BtStrings.IDS_LABEL_FORMAT + ": \r\n'" + jobInfo.FormatPath + "'", MsgNum.IDSCR_VALIDATE_PICTURE_FAILED);
								}
							}
						}

						{
							//Do the actual preview request:
							connection = ReprintSupport.GetConnection(peer);
							// A second connection is opened for the preview call instead of
							// reusing the one used for validation.
							if (connection == null)
							{
								throw new UiException(String.Format(BtStrings.IDS_PREVIEW_ERROR_CONNECT, BtStrings.IDS_BARTENDER, BtStrings.IDS_DATASERVICE_NAME, jobInfo.ServerName),
									MsgNum.IDSCR_PREVIEW_CONNECT_ERROR);
							}

							//Query the print job info from the server:
							byte[] image = null;
							PreviewResult previewResult = ReprintSupport.GeneratePreview(connection, result.Label.PrintedLabelID, m_settings.AutoPreviewType, m_settings.AutoPreviewColors, m_settings.AutoPreviewDpi, Guid.NewGuid());

							if (previewResult == null)
							{
								string msg = String.Format(BtStrings.IDS_REPRINT_ERROR_NO_RESPONSE, BtStrings.IDS_DATASERVICE_NAME);
								throw new UiException(msg, MsgNum.IDSCR_PREVIEW_NO_RESPONSE);
							}

							image = previewResult.ImageBlob;

							// The server returns either an image or a serialized result describing
							// why there is none.
							if (image != null)
							{
								result.Preview.Image = UiHelper.ConvertBytesToImage(image);
							}
							else
							{
								result.Preview.Result = PmtResult.Deserialize(previewResult.Result);
							}
						}
					}
				}
				catch (Exception ex)
				{
					//Assume an unknown error occurred:
					PmtMessage message = null;

					// UiExceptions already carry a user-facing message; any other exception is
					// wrapped as a generic preview error and traced.
					UiException uiex = ex as UiException;

					if (uiex != null)
					{
						message = uiex.PmtMessage;
					}
					else if (ex is RetryRequestException)
					{
						result.RetryRequest = true;
						return;
					}
					else
					{
						message = UiHelper.CreateError(ex, MsgNum.IDSCR_PREVIEW_ERROR);
						DataServiceTrace.TraceError(MsgNum.IDSCR_PREVIEW_ERROR,
							DataServiceTrace.CategoryBtSystemService, message.Text);
					}
					result.Preview.Result = new PmtResult();
					result.Preview.Result.Messages = new PmtMessage[] { message };

					DataServiceTrace.TraceError((MsgNum)message.Id, DataServiceTrace.CategoryBtSystemService, message.Text);
				}
			}
			catch (Exception)
			{
			}
			finally
			{
				// Always set, even after the early return for a retry, so the completed handler
				// gets the partial result.
				e.Result = result;
			}
		}

		/// <summary>
		/// RunWorkerCompleted is raised on the thread that started the worker when that thread has
		/// a synchronization context, as in a Windows Forms UI.
		/// </summary>
		private void previewWorker_Completed(object sender, RunWorkerCompletedEventArgs e)
		{
			try
			{
				PreviewReadyEventArgs result = e.Result as PreviewReadyEventArgs;

				// Only successful images are cached; failures remove the placeholder so a later
				// request tries again instead of being blocked.
				if (!result.RetryRequest)
				{
					//should we cache it?
					if (result.Preview.Image == null)
					{
						if (result.Label != null)
							lock (m_previews) m_previews.Remove(result.Label.PrintedLabelID);
					}
					else
					{
						PreviewRequest req = new PreviewRequest();
						// Starts as accessed so a fresh preview survives at least one full cleanup
						// interval.
						req.Accessed = true;
						req.Preview = result.Preview;
						// Indexer assignment replaces the null placeholder; Add would throw
						// because the key already exists.
						lock (m_previews) m_previews[result.Label.PrintedLabelID] = req;
					}

					if (result.Preview.Image == null)
					{
						if (result.Preview.Result == null)
							result.Preview.Result = new PmtResult();

						// Guarantees that every failed preview carries at least one message for
						// the event subscriber.
						if (result.Preview.Result.Messages == null || result.Preview.Result.Messages.Length == 0)
						{
							string msg = BtStrings.IDS_PREVIEW_FAIL + ": " + BtStrings.IDS_REASON_UNKNOWN;
							result.Preview.Result.Messages = new PmtMessage[] { UiHelper.CreateError(msg, MsgNum.IDSCR_UNKNOWN) };
							DataServiceTrace.TraceError(MsgNum.IDSCR_UNKNOWN,
								DataServiceTrace.CategoryBtSystemService, msg);
						}
					}
				}
				else
				{
					// On retry the placeholder is removed so the subscriber can call
					// RequestPreview again for the same label.
					lock (m_previews) m_previews.Remove(result.Label.PrintedLabelID);
				}

				PreviewReady(this, result);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Deletes all expired previews from the local cache
		/// </summary>
		private void PerformCleanup(object stateInfo)
		{
			// Locks the Hashtable itself, as do the other methods that change it.
			lock (m_previews)
			{
				if (m_previews.Count > 0)
				{
					// Keys are copied first because removing entries while enumerating Keys would
					// invalidate the enumerator.
					object[] keys = new object[m_previews.Count];
					m_previews.Keys.CopyTo(keys, 0);
					for (int i = keys.Length - 1; i >= 0; i--)
					{
						object key = keys[i];
						PreviewRequest request = m_previews[key] as PreviewRequest;
						// Null placeholders for running requests are skipped and never expire
						// here.
						if (request != null)
						{
							// Two-pass expiry: an entry unread since the previous tick is removed,
							// otherwise its flag is cleared to be tested on the next tick.
							if (!request.Accessed)
							{
								m_previews.Remove(key);
							}
							else
								request.Accessed = false;
						}
					}
				}
			}
		}
		/// <summary>
		/// Event fired when a background preview request completes
		/// </summary>
		internal event PreviewReadyEventHandler PreviewReady;
		/// <summary>
		/// Exception used to signal that the preview request has to be retried
		/// </summary>
		private class RetryRequestException : Exception
		{
			public RetryRequestException() { }
		}
		/// <summary>
		/// Private member representing our preview data cache
		/// </summary>
		private Hashtable m_previews = new Hashtable();
	}
}
