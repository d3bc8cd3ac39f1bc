/*
 * Shows the revision history of one vault file in a report control and offers per-revision actions
 * from a context menu. SetCurrentFile stores the path, empties the grid, points the data manager
 * at the new path and asks the main form for a history refresh. ApplyChanges turns incoming items
 * into records keyed by "path?t<transaction>", fills six columns plus the comment as preview text,
 * and tracks the newest modified time and the highest revision. Menu handlers read the selection
 * through CurrentSelection, call the vault interface on the path from GetCurrentPath with a
 * revision or transaction suffix, then refresh this pane and, where relevant, the files pane.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;
using System.Threading;

using XtremeReportControl;
using Seagull.Librarian;
using Seagull.BtSystem.Support;
using Seagull.Librarian.Core;
using Seagull.Security;
using Seagull.Librarian.Controls;
using Librarian.Controls;
using Librarian.Properties;
using Seagull.Librarian.Refresh;

namespace Librarian.History
{
	public partial class HistoryPane : UserControl
	{
		/// <summary>
		/// Shared key for the XML prop exchange and the view settings, so LoadView reads back
		/// exactly what SaveView wrote.
		/// </summary>
		public const string ViewSectionName = "HistoryPane";

		/// <summary>
		/// Running maxima over the records applied by ApplyChanges, reset by ClearHistory.
		/// GetCurrentPath matches on _lastModified, and the rollback menu and UpdateFilePane
		/// compare against _latestRevision.
		/// </summary>
		private DateTime _lastModified = DateTime.MinValue;
		private int _latestRevision = 0;

		readonly ReportControlHelper<string> _reportHelper; // store the transaction path in the report records for retrieval

		public HistoryPane()
		{
			InitializeComponent();

			// Created after InitializeComponent because the report control exists only from then
			// on, and InitializeView depends on the helper.
			_reportHelper = new ReportControlHelper<string>(historyReportControl);
			InitializeView();
		}

		#region Private ColumnIndex
		/// <summary>
		/// Column positions; ApplyChanges adds record items in this same order, so changing one
		/// means changing both.
		/// </summary>
		private static class ColumnIndex
		{
			public const int Modified = 0;
			public const int Action = 1;
			public const int ModifiedBy = 2;
			public const int Revision = 3;
			public const int State = 4;
			public const int Computer = 5;
		}
		#endregion

		#region History View
		string _currentFile;
		int? _previousSelectedTransactionID;
		string _previousSelectedFile;
		Seagull.Librarian.RepositoryClientSupport _support;

		ReportColumn _columnRevision;
		ReportColumn _columnTime;
		ReportColumn _columnUser;
		ReportColumn _columnComputer;
		ReportColumn _columnAction;
		ReportColumn _columnState;

		/// <summary>
		/// The revision column is hidden but still used for grouping, so rows are bucketed per
		/// revision. Both time and revision sort descending, which puts the newest entries first.
		/// </summary>
		void InitializeView()
		{
			_columnTime = historyReportControl.Columns.Add(ColumnIndex.Modified, Resources._Time, 40, true);
			_columnAction = historyReportControl.Columns.Add(ColumnIndex.Action, Resources._Action, 25, true);
			_columnUser = historyReportControl.Columns.Add(ColumnIndex.ModifiedBy, Resources._User, 25, true);
			_columnRevision = historyReportControl.Columns.Add(ColumnIndex.Revision, Resources._Revsion, 15, true);
			_columnState = historyReportControl.Columns.Add(ColumnIndex.State, Resources._State, 20, true);
			_columnComputer = historyReportControl.Columns.Add(ColumnIndex.Computer, Resources._Computer, 10, true);
			_columnRevision.Visible = false;
			_columnTime.AllowRemove = false;
			_columnTime.SortAscending = false;
			_columnRevision.SortAscending = false;
			historyReportControl.GroupsOrder.Add(_columnRevision);
			historyReportControl.MultipleSelection = false;
			historyReportControl.SortOrder.Add(_columnTime);
			historyReportControl.SortOrder.Add(_columnRevision);
			_reportHelper.SecondarySortOrder = ColumnIndex.Revision;
			_reportHelper.SecondarySortAscending = false;

			_reportHelper.GroupBy(ColumnIndex.Revision);
			_reportHelper.AttachContextMenu(historyMenu);
			_reportHelper.InitializeFieldsMenu(historyMenu_Fields, Resources._HistoryFields);
			// An empty no-items text keeps a blank grid silent while nothing is loaded.
			historyReportControl.PaintManager.NoItemsText = "";

			// Preview mode starts from the toolbar button's checked state, which the designer sets
			// to true.
			historyReportControl.PreviewMode = historyPaneToolStrip_ViewComments.Checked;

			historyPaneToolStrip_FileText.Text = "";
		}

		public VaultItem CurrentSelection
		{
			get
			{
				// Multiple selection is off, so at most the first key matters; null is returned
				// when nothing is selected.
				List<string> list = _reportHelper.Selection;

				if (list.Count >= 1)
				{
					return DataManager.GetVaultItem(list[0]);
				}
				else
				{
					return null;
				}
			}
		}

		/// <summary>
		/// Settings are applied only when stored settings for the view are found, so an unknown
		/// view keeps the defaults from InitializeView. ViewComments falls back to true.
		/// </summary>
		public void LoadView(string viewName)
		{
			ReportControlGlobalSettings rs = new ReportControlGlobalSettingsClass();
			PropExchange db = rs.CreatePropExchange();
			db.CreateAsXML(true, ViewSectionName);
			if (ViewSettings.LoadViewProperties(viewName, ViewSectionName, db))
			{
				_reportHelper.DoPropExchange(db);
				historyReportControl.PreviewMode = ViewSettings.LoadBoolean(viewName, "HistoryPane.ViewComments", true);
				historyPaneToolStrip_ViewComments.Checked = historyReportControl.PreviewMode;
			}
		}

		/// <summary>
		/// Mirrors LoadView: layout goes into the XML exchange, and the preview flag is stored
		/// separately under the same view name.
		/// </summary>
		public void SaveView(string viewName)
		{
			ReportControlGlobalSettings rs = new ReportControlGlobalSettingsClass();
			PropExchange db = rs.CreatePropExchange();
			db.CreateAsXML(false, ViewSectionName);
			_reportHelper.DoPropExchange(db);
			ViewSettings.SaveViewProperties(viewName, ViewSectionName, db);
			ViewSettings.SaveBoolean(viewName, "HistoryPane.ViewComments", historyReportControl.PreviewMode);
		}

		public Seagull.Librarian.RepositoryClientSupport RepositoryClientSupport
		{
			get
			{
				if (_support == null)
				{
					_support = new Seagull.Librarian.RepositoryClientSupport();
				}
				return _support;
			}
		}

		private Seagull.Librarian.Refresh.DataManager DataManager
		{
			get
			{
				return VaultManagerForm.Instance.DataManager;
			}
		}

		/// <summary>
		/// The comparison ignores case, so the same path in different casing does nothing. A null
		/// or empty path clears without a progress message and skips the refresh, but is still
		/// passed to SetHistoryPath.
		/// </summary>
		public void SetCurrentFile(string file)
		{
			if (!Utils.EqualInvariantCultureIgnoreCase(file, _currentFile))
			{
				_currentFile = file;

				bool found = (!string.IsNullOrEmpty(file));

				ClearHistory(found);

				DataManager.SetHistoryPath(file);
				if (found) RefreshView();
			}
		}

		/// <summary>
		/// For a different file, SetCurrentFile already triggers the refresh, hence the early
		/// return.
		/// </summary>
		public void RefreshView(string file)
		{
			if (!Utils.EqualInvariantCultureIgnoreCase(file, _currentFile))
			{
				SetCurrentFile(file);
				return;
			}

			RefreshView();
		}


		/// <summary>
		/// Changes for other paths are ignored, and a Deleted change empties the pane.
		/// </summary>
		public void ApplyChanges(RefreshChange<VaultItem> change)
		{
			if (change == null) return;
			if (!Utils.EqualInvariantCultureIgnoreCase(change.Path, _currentFile))
			{
				return;
			}
			if (change.ChangeType == ChangeType.Deleted)
			{
				ClearHistory(false);
				return;
			}

			// An empty change is still processed while the helper is mid-update, so Populate and
			// selection restore run to finish that update.
			if (change.Items.Count == 0 && !_reportHelper.IsUpdating) return;

			// add them to the Report control
			foreach (RefreshItem<VaultItem> item in change.Items)
			{
				if (item.ChangeType != ChangeType.Deleted)
				{
					// get the item's properties
					VaultItem properties = item.Data;
					// One record per transaction. For example, path "/a.btw" with transaction 12
					// gives the key "/a.btw?t12"; a repeat of that key reuses the record instead
					// of adding a duplicate.
					string path = GetTransactionPath(properties);

					// update the _lastModified 
					ReportRecord record = _reportHelper.FindRecord(path);

					if (record != null)
					{
						// Existing items are removed so the re-added items land at the ColumnIndex
						// positions again.
						record.DeleteAll();
					}
					else
					{
						record = _reportHelper.AddRecord(path);
					}

					if (properties.ModifiedTime > _lastModified) _lastModified = properties.ModifiedTime;
					if (properties.Revision > _latestRevision) _latestRevision = properties.Revision;

					// Add all the data to the record
					record.AddItem(properties.ModifiedTime);
					record.AddItem(properties.Action);
					record.AddItem(VaultManagerForm.GetUserNameFormat(properties));
					record.AddItem(properties.Revision);
					record.AddItem(properties.State);
					record.AddItem(properties.Computer);
					// The comment is shown under the row only while preview mode is on.
					record.PreviewText = properties.Comment;
				}
			}
			// Rows exist only after Populate, so the selection can be restored only afterwards.
			_reportHelper.Populate();
			RestorePreviousSelection();
			historyPaneToolStrip_FileText.Text = _currentFile;
		}

		/// <summary>
		/// Restores only when this is the same file as last time and nothing is selected. If the
		/// stored transaction ID matches no row, the focus is set to null. Group header rows have
		/// no record and are skipped.
		/// </summary>
		private void RestorePreviousSelection()
		{
			bool restoring = false;

			if (!string.IsNullOrEmpty(_previousSelectedFile)
				&& (_reportHelper.Selection.Count == 0)
				&& _previousSelectedFile == _currentFile)
			{
				restoring = true;
				ReportRow newSelectedRow = null;
				if (_previousSelectedTransactionID.HasValue)
				{
					foreach (ReportRow row in historyReportControl.Rows)
					{
						if (row.Record != null)
						{
							// group header rows have no record
							VaultItem item = DataManager.GetVaultItem(row.Record.Tag as string);
							if (item.TransactionID == _previousSelectedTransactionID.Value)
							{
								newSelectedRow = row;
								break;
							}
						}
					}
					if (historyReportControl.FocusedRow != newSelectedRow)
					{
						// The flag keeps the SelectionChanged handler from overwriting the stored
						// transaction ID while focus is moved in code. It stays set through a 100
						// ms pause before being cleared.
						_suppressSelectionChangedHandling = true;
						historyReportControl.FocusedRow = newSelectedRow;
						Thread.Sleep(100);
						_suppressSelectionChangedHandling = false;
					}
				}
			}
			// Switching to another file only records it here, so a later repopulation of that file
			// can restore its selection.
			if (!restoring)
			{
				_previousSelectedFile = _currentFile;
			}

		}


		// remove all history records
		public void ClearHistory(bool showProgressMessage)
		{
			// Besides the grid, this drops the History items held by the data manager and resets
			// both maxima, so the next load starts from scratch.
			_reportHelper.DeleteAllRecords(showProgressMessage);

			DataManager.Clear(ItemType.History);
			historyPaneToolStrip_FileText.Text = "";
			_lastModified = DateTime.MinValue;
			_latestRevision = 0;
		}


		private void UpdateFilePane()
		{
			// Only the latest revision affects the files pane.
			if (CurrentSelection.Revision == _latestRevision)
			{
				VaultManagerForm.Instance.FilesPane.RefreshView();
			}
		}

		/// <summary>
		/// Loads nothing itself; it asks the main form to refresh the History item type.
		/// </summary>
		public void RefreshView()
		{
			// refresh the history pane
			VaultManagerForm.Instance.RefreshView(ItemType.History);
		}

		/// <summary>
		/// Returns the path of the record whose modified time equals the newest seen, and an empty
		/// string when no record matches. Vault calls use it as the base path instead of the
		/// selected row's path.
		/// </summary>
		public string GetCurrentPath()
		{
			foreach (ReportRecord record in historyReportControl.Records)
			{
				VaultItem item = DataManager.GetVaultItem(record.Tag as string);
				if (item.ModifiedTime == _lastModified)
				{
					return item.Path;
				}
			}

			return string.Empty;
		}

		#endregion

		private void historyMenu_GetRevision_Click(object sender, EventArgs e)
		{
			// Read permission is always required, and CheckOut as well when the current state is
			// not published.
			if (!VaultManagerForm.HasPermission(SecurityActions.Read))
				return;

			RepositoryClientSupport rcs = new RepositoryClientSupport();
			FileState state = rcs.GetCurrentState(CurrentSelection.Path);
			if (state != null && state.Published == false)
			{
				if (!VaultManagerForm.HasPermission(SecurityActions.CheckOut))
				{
					return;
				}
			}

			VaultItem item = CurrentSelection;
			if (item != null)
			{
				// Create File Dialog
				Seagull.Librarian.FileDialog fd = new Seagull.Librarian.FileDialog();
				fd.Multiselect = false;
				fd.OverwritePrompt = true;
				fd.CreatePrompt = false;
				fd.Title = Resources.getFiles;
				fd.FileName = item.Name;

				try
				{
					if (fd.Save() == DialogResult.OK)
					{
						string destPath = fd.FileName;
						string current = GetCurrentPath();
						// The address is the current path plus "?" and the revision number, for
						// example "/a.btw?3".
						VaultManagerForm.Instance.Interface.Get(current + "?" + item.Revision.ToString(), destPath, false);
					}
				}
				catch (Exception ex)
				{
					Support.HandleException(ex);
				}
			}
		}

		/// <summary>
		/// Clicks outside any row cancel the menu. Rollback appears only with more than one record
		/// and a selection that is not the latest revision. An expired trial disables the whole
		/// menu.
		/// </summary>
		private void historyMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (_reportHelper.ContextMenuZone == ReportControlHelper<string>.MenuZone.Nowhere)
				e.Cancel = true;

			VaultItem selected = CurrentSelection;
			bool rollbackFiles = historyReportControl.Records.Count > 1 && selected != null && selected.Revision != _latestRevision;
			historyMenu_Rollback.Visible = rollbackFiles;
			toolStripSeparatorRollback.Visible = rollbackFiles;

			bool showChangeState = selected != null && Actions.ShowChangeFileStateMenuItem(selected);
			historyMenu_ChangeState.Available = showChangeState;
			toolStripSeparatorChangeState.Available = showChangeState;

			if (VaultManagerForm.Instance.IsExpiredTrial)
			{
				historyMenu.Enabled = false;
			}
		}

		/// <summary>
		/// The dialog starts empty. The Put addresses the revision with "?r&lt;revision&gt;", while
		/// the edit handler addresses the transaction with "?t&lt;transaction&gt;".
		/// </summary>
		private void historyMenu_AddComment_Click(object sender, EventArgs e)
		{
			VaultItem properties = CurrentSelection;
			string[] toSubmit = new string[] { properties.Path };
			string comment = properties.Comment;

			SubmitForm sf = new SubmitForm(toSubmit, SubmitForm.SubmitMode.Comment);
			sf.Comments = string.Empty;

			if (sf.ShowDialog(this.Parent) == DialogResult.Cancel) return;

			try
			{
				properties.Comment = sf.Comments;

				string current = GetCurrentPath();
				VaultItem item = new VaultItem();
				item.Comment = sf.Comments;
				VaultManagerForm.Instance.Interface.Put(current + "?r" + properties.Revision.ToString(), item, false);

				RefreshView();
				UpdateFilePane();
			}
			catch (Exception ex)
			{
				Support.HandleException(ex);
			}
		}


		/// <summary>
		/// Requires Write permission and prefills the dialog with the existing comment, which the
		/// Put then replaces.
		/// </summary>
		private void historyMenu_EditComment_Click(object sender, EventArgs e)
		{
			if (!VaultManagerForm.HasPermission(LibrarianPermissions.Write))
			{
				return;
			}

			VaultItem properties = CurrentSelection;
			string[] toSubmit = new string[] { properties.Path };
			string comment = properties.Comment;
			SubmitForm sf = new SubmitForm(toSubmit, SubmitForm.SubmitMode.EditComment);
			sf.Comments = properties.Comment;

			if (sf.ShowDialog(this.Parent) == DialogResult.Cancel) return;

			try
			{
				string current = GetCurrentPath();
				VaultItem item = new VaultItem();
				item.Comment = sf.Comments;
				VaultManagerForm.Instance.Interface.Put(current + "?t" + properties.Transaction.ToString(), item, false);
				RefreshView();
				UpdateFilePane();
			}
			catch (Exception ex)
			{
				Support.HandleException(ex);
			}
		}

		/// <summary>
		/// With no states defined, the user is offered the workflow setup instead and the handler
		/// stops. Otherwise the change runs through VaultActions with a completion callback.
		/// </summary>
		private void historyMenu_ChangeState_Click(object sender, EventArgs e)
		{
			System.Collections.ObjectModel.ReadOnlyCollection<FileState> states = VaultManagerForm.Instance.WorkflowInterface.GetStates();
			if (states.Count == 0)
			{
				CustomMessageForm cmf = new CustomMessageForm();
				cmf.Message = Resources.noStatesDefined;
				cmf.AcceptButtonText = Resources.openWorkflowSetup;
				if (cmf.ShowDialog() == DialogResult.OK)
				{
					VaultManagerForm.Instance.ShowWorkflowSetup();
				}
				return;
			}
			List<VaultItem> toChange = new List<VaultItem>();
			foreach (string path in _reportHelper.Selection)
			{
				VaultItem item = DataManager.GetVaultItem(path);
				toChange.Add(item);
			}

			if (!Actions.CanPotentiallyChangeState(toChange)) return;

			VaultActions.ChangeState(toChange, new TaskCompletedEventHandler(HistoryPane_ChangeStateCompleted));
		}

		/// <summary>
		/// Both panes are refreshed whether or not the task reported an exception.
		/// </summary>
		private void HistoryPane_ChangeStateCompleted(object sender, object[] args, Exception ex)
		{
			RefreshView();
			UpdateFilePane();
		}

		/// <summary>
		/// The default comment is formatted with the selected revision, and a file state chosen in
		/// the dialog is passed along as its ID. The panes refresh even after a failed rollback,
		/// since the catch does not return.
		/// </summary>
		private void historyMenu_Rollback_Click(object sender, EventArgs e)
		{
			if (!Actions.CanPotentiallyRollbackFiles()) return;

			VaultItem item = CurrentSelection;
			if (item != null)
			{
				// Create History Info and Submit Form
				int revision = item.Revision;
				string current = GetCurrentPath();
				string[] toRollback = new string[] { current };
				string comment = string.Format(Resources.commentRollback, revision);

				SubmitForm sf = new SubmitForm(toRollback, SubmitForm.SubmitMode.Rollback);
				sf.Comments = comment;
				if (sf.ShowDialog(this.Parent) == DialogResult.Cancel) return;

				int? fileStateID = null;
				if (sf.SelectedFileState != null)
				{
					fileStateID = sf.SelectedFileState.Id; 
				}

				// Rollback file
				try
				{
					VaultManagerForm.Instance.Interface.Rollback(current + "?" + revision, sf.Comments, fileStateID);
				}
				catch (Exception ex)
				{
					Support.HandleException(ex);
				}

				// Update history and files

				RefreshView();
				VaultManagerForm.Instance.FilesPane.RefreshView();
			}
		}

		/// <summary>
		/// The toolbar button follows the new mode, and Populate redraws the rows with or without
		/// preview text.
		/// </summary>
		private void historyPaneToolStrip_Preview_Click(object sender, EventArgs e)
		{
			historyReportControl.PreviewMode = !historyReportControl.PreviewMode;
			historyPaneToolStrip_ViewComments.Checked = historyReportControl.PreviewMode;
			historyReportControl.Populate();
		}

		private void historyMenu_Properties_Click(object sender, EventArgs e)
		{
			try
			{
				VaultItem item = CurrentSelection;
				string place = string.Format("{0}?{1}", item.Path, item.Revision);
				VaultItem property = new VaultItem();
				// Setting every property to null in the request item asks the Get to return all
				// properties of that revision.
				foreach (VaultItem.Property p in Enum.GetValues(typeof(VaultItem.Property)))
				{
					property[p] = null;
				}

				VaultItem newItem = VaultManagerForm.Instance.Interface.Get(place, property, false);
				PropertyForm pf = new PropertyForm(newItem);
				pf.ShowDialog();
			}
			catch (VaultException ex)
			{
				// Only VaultException is handled here; other exceptions propagate.
				Support.HandleException(ex);
			}
		}

		#region History Selection

		/// <summary>
		/// Set only by RestorePreviousSelection around its programmatic focus change.
		/// </summary>
		bool _suppressSelectionChangedHandling;
		private void historyReportControl_SelectionChanged(object sender, EventArgs e)
		{
			// A user-driven selection records its transaction ID, or null when the selection is
			// cleared, for RestorePreviousSelection.
			if (!_suppressSelectionChangedHandling)
			{
				VaultItem item = CurrentSelection;
				if (item == null)
				{
					_previousSelectedTransactionID = null;
				}
				else {
					_previousSelectedTransactionID = item.TransactionID;
				}
			}
		}

		#endregion

		#region Open File Revision

		private void OpenSelectedFileRevision()
		{
			// Determine what needs to be retrieve from the vault.
			VaultItem selectedItem = CurrentSelection;
			string selectedItemRevision = string.Format("{0}?{1}", selectedItem.Path, selectedItem.Revision);
			try
			{
				// No state or a published state needs Read permission; any other state needs
				// CheckOut. Any exception is swallowed and nothing is opened.
				FileState state = RepositoryClientSupport.GetCurrentState(selectedItemRevision);
				if (state == null || state.Published)
				{
					if (VaultManagerForm.HasPermission(SecurityActions.Read))
					{
						OpenVaultItem(selectedItem);
					}
				}
				else {
					if (VaultManagerForm.HasPermission(SecurityActions.CheckOut))
					{
						OpenVaultItem(selectedItem);
					}
				}
			}
			catch
			{
			}
		}

		// This method does a synchronous Get on the item retrieved from the 
		// Vault because we don't ever want to open more than a few items at
		// a time.  If the list of selected files is long, then we don't want
		// to suddenly have 100 excel workbooks open.
		private void OpenVaultItem(VaultItem item)
		{
			List<string> toLaunch = new List<string>();
			List<VaultItem> items = new List<VaultItem>();

			// Files ending in ".btw" are not downloaded; they are passed to the launcher as an
			// /AF="path?revision" argument. Other files are fetched with FileData and Path
			// requested and handed to the files pane to open.
			if (Utils.EqualInvariantCultureIgnoreCase(Path.GetExtension(item.Path), ".btw"))
			{
				toLaunch.Add(string.Format("/AF=\"{0}?{1}\"", item.Path, item.Revision));
			}
			else
			{
				// Retrieve a local copy of the document.
				string place = string.Format("{0}?{1}", item.Path, item.Revision);
				VaultItem prop = new VaultItem();
				prop.FileData = (byte[])null;
				prop.Path = null;
				VaultItem fileItem = VaultManagerForm.Instance.Interface.Get(place, prop, false);
				items.Add(fileItem);
			}
			if (toLaunch.Count > 0)
			{
				SeagullAppManager.LaunchBarTender(toLaunch.ToArray());
			}
			if (items.Count > 0)
			{
				VaultManagerForm.Instance.FilesPane.OpenNonBartenderFiles(items);
			}
		}

		private void historyReportControl_RowDblClick(object sender, AxXtremeReportControl._DReportControlEvents_RowDblClickEvent e)
		{
			OpenSelectedFileRevision();
		}

		private void historyMenu_Open_Click(object sender, EventArgs e)
		{
			OpenSelectedFileRevision();
		}

		#endregion

		#region Util

		private string GetTransactionPath(VaultItem properties)
		{
			// Builds the record key used by ApplyChanges and looked up again through Record.Tag.
			return properties.Path + "?t" + properties.Transaction.ToString();
		}
		#endregion
	}
}
