/*
 * Finds network computers that are not yet in the local data set and passes each one that answers
 * with the local protocol version to the local print manager proxy for peer detection. The Start
 * button launches a BackgroundWorker with a SearchArguments value. findComputers then either
 * probes one typed name or queues one thread-pool probe per candidate taken from Active Directory
 * or from NetServerEnum. Each probe updates the shared ScanProgressTracker and reports progress,
 * and updateProgress redraws the bar on the UI thread. When the scanned count equals the total,
 * updateProgress signals _scanCompleted, which releases the worker blocked in WaitOne so that
 * findCompleted can restore the controls.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Threading;
using System.Security;
using System.Runtime.InteropServices;
using System.DirectoryServices;
using System.Net.NetworkInformation;
using System.Collections.Specialized;

using System.Net.Sockets;

using Maestro.Library.Networking;

namespace Maestro.Application.Computers
{
	public class AddComputersForm : System.Windows.Forms.Form
	{
			
		/// <summary>
		/// Runs findComputers off the UI thread. Its CancellationPending flag is polled by the
		/// worker loops, by each probe and by updateProgress.
		/// </summary>
		private BackgroundWorker computerFinder = null;
		/// <summary>
		/// Bound to "localhost". It supplies the protocol version that remote machines must match,
		/// and it receives each accepted name through DetectPeers.
		/// </summary>
		private PrintManagerProxy localproxy = null;
		private string ourProtocolVersion;
		
		/// <summary>
		/// Workgroup and domain searches share one value and differ only in the name passed as the
		/// parameter.
		/// </summary>
		private enum SearchType {ADD_COMPUTER=1,SEARCH_ACTIVE_DIRECTORY,SEARCH_WORKGROUP_DOMAIN};
		/// <summary>
		/// Replaced at each scan stage. It is read and written by the worker, by pool threads and
		/// by the UI-thread progress handler.
		/// </summary>
		private ScanProgressTracker tracker = null;
		/// <summary>
		/// Auto-reset, so one Set releases one WaitOne and the event then clears itself.
		/// </summary>
		private AutoResetEvent _scanCompleted;

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.RadioButton addComputerRadioButton;
		private System.Windows.Forms.RadioButton searchADRadioButton;
		private System.Windows.Forms.RadioButton searchWorkgroupRadioButton;
		private System.Windows.Forms.RadioButton searchDomainRadioButton;
		private System.Windows.Forms.ComboBox workgroupComboBox;
		private System.Windows.Forms.ComboBox domainComboBox;
		private System.Windows.Forms.ProgressBar progressBar;
		private System.Windows.Forms.Button buttonStart;
		private System.Windows.Forms.TextBox addComputerTextBox;
		private System.Windows.Forms.Label computerScannedLabel;
		private System.Windows.Forms.Label newComputersFoundLabel;
		private System.Windows.Forms.Label computerScannedValueLabel;
		private System.Windows.Forms.Label newComputersFoundValueLabel;
		private System.Windows.Forms.Button buttonClose;
		private System.Windows.Forms.Button buttonHelp;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
		private System.Windows.Forms.TableLayoutPanel layoutDialog;
		private System.Windows.Forms.Label computersAlreadyKnownLabel;
		private System.Windows.Forms.Label knownComputersValueLabel;


		/// <summary>
		/// A return of 0 means success, which is the only case GetNetworkComputers reads entries
		/// from the buffer.
		/// </summary>
		[DllImport("Netapi32", CharSet=CharSet.Auto, SetLastError=true),SuppressUnmanagedCodeSecurity]
		public static extern int NetServerEnum(
			string ServerName, // must be null
			int dwLevel,
			ref IntPtr pBuf,
			int dwPrefMaxLen,
			out int dwEntriesRead,
			out int dwTotalEntries,
			int dwServerType,
			string domain, // null for login domain
			out int dwResumeHandle
			);

		/// <summary>
		/// Releases the buffer that NetServerEnum allocated into pBuf.
		/// </summary>
		[DllImport("Netapi32", SetLastError=true),SuppressUnmanagedCodeSecurity]
		public static extern int NetApiBufferFree(
			IntPtr pBuf);
		/// <summary>
		/// Matches one level-100 entry; Marshal.SizeOf of this struct is the stride used to walk
		/// the returned array.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, CharSet=CharSet.Unicode)]
		public struct _SERVER_INFO_100 
		{
			internal int sv100_platform_id;
			[MarshalAs(UnmanagedType.LPWStr)] internal string sv100_name;		
		}
		/// <summary>
		/// Taken from the local computer's row and used as the source name of the cancellation
		/// notice.
		/// </summary>
		private string localComputerName = String.Empty;
		
		/// <summary>
		/// Parameter is the typed name for ADD_COMPUTER, null for the AD search, and the workgroup
		/// or domain name (or null for an empty box) for the other searches.
		/// </summary>
		private class SearchArguments
		{
			SearchType type;
			string parameter;
			public SearchArguments(SearchType typeOfSearch, string searchParameters) 
			{
				this.type = typeOfSearch; 
				this.parameter = searchParameters;
			}
			
			public SearchType TypeOfSearch
			{
				get
				{
					return type;
				}
			}
			
			public string Parameter
			{
				get
				{
					return parameter;
				}
			}
		}
		
		/// <summary>
		/// TotalComputers is fixed at construction. The two locks make each single get or set of a
		/// counter atomic, but ++ is a separate get and set, so callers also lock the tracker
		/// around increments.
		/// </summary>
		private class ScanProgressTracker
		{
			private int total;
			private int current;
			private int newFound;
			private int known;
			private object currentLock = new object();
			private object newLock = new object();
			
			public ScanProgressTracker(int totalKnownComputers, int totalComputers, int currentScanned, int newFound)
			{
				this.known = totalKnownComputers;
				this.total = totalComputers;
				this.current = currentScanned;
				this.newFound = newFound;
			}
			
			public int KnownComputers
			{
				get
				{
					return known;
				}
			}
			
			public int TotalComputers
			{
				get
				{
					return total;
				}
			}
			
			public int CurrentScanned
			{
				get
				{
					int rtn;
					lock(currentLock)
					{
						rtn = current;
					}
					return rtn;
				}
				set
				{
					lock(currentLock)
					{
						current = value;
					}
				}
			}
			
			public int NewComputersFound
			{
				get
				{
					int rtn;
					lock(newLock)
					{
						rtn = newFound;
					}
					return rtn;
				}
				set
				{
					lock(newLock)
					{
						newFound = value;
					}
				}
			}
		}

		/// <summary>
		/// InitializeComponent must run first because the combo boxes filled below are created
		/// there.
		/// </summary>
		public AddComputersForm()
		{

			InitializeComponent();
			this.localproxy = new PrintManagerProxy("localhost");
			ourProtocolVersion = localproxy.ProtocolVersion;
			_scanCompleted = new AutoResetEvent(false);

			DataManager manager = DataManager.Instance;
			string computerGuid = PrinterUtility.GetLocalComputerGuid();
			NetworkDataSet.ComputersRow result = manager.FindComputer(computerGuid);
			// With no local row both boxes stay empty, and Start then passes null so the search
			// uses the login domain.
			if( null != result )
			{
				// A typed row throws StrongTypingException when a column is DBNull. A row without
				// a domain therefore falls back to its workgroup, and a row with neither prefills
				// nothing.
				try
				{
					localComputerName = result.ComputerName;
					domainComboBox.Items.Insert(0, result.Domain);
					domainComboBox.Text = result.Domain;
				}
				catch( System.Data.StrongTypingException )
				{
					try
					{
						workgroupComboBox.Items.Insert(0, result.Workgroup);
						workgroupComboBox.Text = result.Workgroup;
					}
					catch( System.Data.StrongTypingException )
					{
					}
				}
			}
			computerFinder = new BackgroundWorker();
			computerFinder.WorkerReportsProgress = true;
			computerFinder.WorkerSupportsCancellation = true;
			
			computerFinder.DoWork += new DoWorkEventHandler(findComputers);
			computerFinder.ProgressChanged += new ProgressChangedEventHandler(updateProgress);
			computerFinder.RunWorkerCompleted += new RunWorkerCompletedEventHandler(findCompleted);
			
			// Setting Checked raises RadioButton_CheckedChanged, and the next two lines repeat its
			// result for this mode.
			addComputerRadioButton.Checked = true;
			workgroupComboBox.Enabled = false;
			domainComboBox.Enabled = false;
			// The button text doubles as the running/idle flag that startButton_Click tests.
			buttonStart.Text = Properties.Resources.start;
		}


		#region Do Work

		
		/// <summary>
		/// Runs on the worker thread. Known names are compared with upper-cased candidates using
		/// case-sensitive ArrayList.Contains, so a stored name matches only in its upper-case form.
		/// </summary>
		private void findComputers(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			try
			{
				// An ADD_COMPUTER scan never waits, so it leaves the event signaled once its
				// single probe reports. Resetting here keeps that stale signal from ending a later
				// search's WaitOne early.
				_scanCompleted.Reset();
				SearchArguments arguments = e.Argument as SearchArguments;
			
				WaitCallback findCallback = new WaitCallback(findComputer);
				ArrayList knownComputersList = new ArrayList();
				
				DataManager manager = DataManager.Instance;
				foreach(NetworkDataSet.ComputersRow row in manager.Data.Computers.Rows)
				{
					knownComputersList.Add(row.ComputerName);
				}
				switch(arguments.TypeOfSearch)
				{
					case SearchType.ADD_COMPUTER:
						if (arguments.Parameter.Equals(String.Empty))
						{
							// An empty name ends the scan without creating a tracker or reporting
							// progress.
							MessageBox.Show("Must specify computers name", "Add computer error", MessageBoxButtons.OK);
						} 
						else 
						{
							// A total of 1 means the single probe below is enough to make the
							// scanned count equal the total.
							tracker = new ScanProgressTracker(knownComputersList.Count, 1, 0, 0);
							computerFinder.ReportProgress(0);

                            // For a name that is already known, nothing is probed; the item is
                            // just counted as scanned. updateProgress ignores the percentage
                            // argument and reads the tracker instead.
                            if (!knownComputersList.Contains(arguments.Parameter.ToUpperInvariant()))
                            {
                                // search a specific computer
                                findComputer(arguments.Parameter);
                            }
                            else
                            {                                
                                this.tracker.CurrentScanned++;
                                this.computerFinder.ReportProgress(100);
                            }
							// Holds the worker for one second after the probe before
							// RunWorkerCompleted fires.
							Thread.Sleep(1000);
						}
					break;
					case SearchType.SEARCH_ACTIVE_DIRECTORY:
						ArrayList computersNotInListFromAD = getActiveDirectoryComputersNotinList(knownComputersList);
						// If there are no candidates, the total is 0. The report below then finds
						// 0 scanned equal to 0 total and sets the event, so WaitOne returns at
						// once.
						tracker = new ScanProgressTracker(knownComputersList.Count, computersNotInListFromAD.Count, 0, 0);
						computerFinder.ReportProgress(0);
						foreach (string computerName in computersNotInListFromAD) 
						{
							if (computerFinder.CancellationPending) 
							{
								e.Cancel = true;
								return;
							}
							// Stopping the loop on cancel prevents further queuing; probes already
							// queued still run but skip the connection because they see the same
							// flag.
							ThreadPool.QueueUserWorkItem(findCallback, computerName);
						}
						_scanCompleted.WaitOne();
					break;
					case SearchType.SEARCH_WORKGROUP_DOMAIN:
						// The placeholder total of 100 lets the bar show the 3-of-100 start marker
						// while the enumeration runs.
						tracker = new ScanProgressTracker(knownComputersList.Count, 100, 0, 0);
						computerFinder.ReportProgress(0);
						ArrayList computerList = GetNetworkComputers(arguments.Parameter);
						ArrayList computersNotInList = new ArrayList();
						foreach (string computerName in computerList) 
						{
							if (computerFinder.CancellationPending) 
							{
								e.Cancel = true;
								return;
							}
							if (!knownComputersList.Contains(computerName.ToUpperInvariant())) 
							{
								computersNotInList.Add(computerName);
							}
						}
						// Uses the real count. For example, 40 enumerated names with 12 already
						// known gives a total of 28.
						tracker = new ScanProgressTracker(knownComputersList.Count, computersNotInList.Count, 0, 0);
						computerFinder.ReportProgress(5);
						foreach (string computerName in computersNotInList) 
						{
							if (computerFinder.CancellationPending) 
							{
								e.Cancel = true;
								return;
							}
							ThreadPool.QueueUserWorkItem(findCallback, computerName);
						}
						_scanCompleted.WaitOne();
					break;
				}
			}
			catch (Exception) {}
			
			// Exceptions swallowed above still reach this check, so a failure that happens during
			// a cancel is still reported as a cancelled scan.
			if (computerFinder.CancellationPending) 
			{
				e.Cancel = true;
			}
		}
		
		/// <summary>
		/// Runs on the UI thread. The bar is resized only when the total changes. For a total of
		/// 28, the first report sets Maximum to 28 with a Step of 2, and the zero-scanned branch
		/// then switches to 3 of 100. The first probe's report sees 100, not 28, so it resizes back
		/// and shows a value of 1.
		/// </summary>
		private void updateProgress(object sender, ProgressChangedEventArgs e)
		{
			if (progressBar.Maximum != this.tracker.TotalComputers) 
			{
				progressBar.Maximum = this.tracker.TotalComputers;
				progressBar.Minimum = 0;
				// Totals under 10 step by 1; for example, a total of 25 steps by 25/10 = 2.
				progressBar.Step = (this.tracker.TotalComputers < 10) ? 1 : this.tracker.TotalComputers/10;
				knownComputersValueLabel.Text = this.tracker.KnownComputers.ToString();
			}
			if (!computerFinder.CancellationPending) 
			{
				if (this.tracker.CurrentScanned > 0) 
				{
					if (this.UseWaitCursor) 
					{
						this.UseWaitCursor = false;
					}
					progressBar.Value = (this.tracker.CurrentScanned);
					computerScannedValueLabel.Text = this.tracker.CurrentScanned.ToString();
					newComputersFoundValueLabel.Text = this.tracker.NewComputersFound.ToString();
				} 
				else 
				{
					progressBar.Maximum = 100;
					progressBar.Value = 3;
				}
			}
			// ADD_COMPUTER never waits on _scanCompleted, and the event is reset when a scan
			// starts. For the searches, this releases the worker blocked in WaitOne once the
			// last probe has reported.
			if (this.tracker.CurrentScanned == this.tracker.TotalComputers) 
			{
				_scanCompleted.Set();
			}
		}
		
		/// <summary>
		/// Runs on the UI thread after DoWork returns. Cancelled reflects e.Cancel set by the
		/// worker and returns the dialog to its idle state.
		/// </summary>
		private void findCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			if (e.Cancelled) 
			{
				MainForm.Instance.NotifyComputerInformationEvent(localComputerName, "Search was canceled");
			}
			this.UseWaitCursor = false;
			buttonStart.Text = Properties.Resources.start;
			buttonStart.Enabled = true;
			enableRadioButtonGroup(true);
		}

		#endregion Do Work

		
		/// <summary>
		/// Level 100 with a preferred length of -1 asks for all entries in one buffer. A non-zero
		/// result returns an empty list, which leads to a total of 0 and immediate completion.
		/// </summary>
		private ArrayList GetNetworkComputers(string workgroup) 
		{
			ArrayList list = new ArrayList();
			// The flags are OR-ed to 3, asking for both workstations and servers.
			int SV_TYPE_WORKSTATION = 0x00000001, SV_TYPE_SERVER = 0x00000002; // just to specify which computers we want
			IntPtr pBuf = IntPtr.Zero, ptr = IntPtr.Zero;
			int entriesRead = 0, totalEntries = 0, resumeHandle = 0;
			int SIZE = Marshal.SizeOf(typeof(_SERVER_INFO_100));
						
			try
			{
				int result = NetServerEnum(null, 100, ref pBuf, -1, out entriesRead, out totalEntries, SV_TYPE_WORKSTATION | SV_TYPE_SERVER, workgroup, out resumeHandle);
				if (result == 0) 
				{
					for (int x=0; x<totalEntries; x++) 
					{
						// Entry x lies at pBuf + x * SIZE because the entries are contiguous.
						ptr = new IntPtr(pBuf.ToInt64() + (x * SIZE));
						_SERVER_INFO_100 serverInfo = (_SERVER_INFO_100) Marshal.PtrToStructure(ptr, typeof(_SERVER_INFO_100));
						list.Add(serverInfo.sv100_name);
					}
				}
			}
			finally 
			{
				// Runs even if marshaling an entry throws, so the native buffer is released on
				// every path after the call.
				NetApiBufferFree(pBuf);
			}
			return list;
		}

		/// <summary>
		/// The button text chooses the branch. In the idle state the counters and controls are
		/// reset and the worker is started for the checked mode. In the running state the button is
		/// disabled until findCompleted re-enables it, and cancellation is requested.
		/// </summary>
		private void startButton_Click(object sender, System.EventArgs e)
		{
			this.UseWaitCursor = true;
			if (buttonStart.Text.Equals(Properties.Resources.start))
			{
				buttonStart.Text = Properties.Resources.stop;
				computerScannedValueLabel.Text = "0";
				newComputersFoundValueLabel.Text = "0";
				knownComputersValueLabel.Text = "0";
				enableRadioButtonGroup(false);
				progressBar.Value = 0;
				if (addComputerRadioButton.Checked)
				{
					computerFinder.RunWorkerAsync(new SearchArguments(SearchType.ADD_COMPUTER, addComputerTextBox.Text));
				} 
				else if (searchADRadioButton.Checked)
				{
					// Search for computers in AD, and not in our database
					computerFinder.RunWorkerAsync(new SearchArguments(SearchType.SEARCH_ACTIVE_DIRECTORY, null));
				} 
				else if (searchWorkgroupRadioButton.Checked) 
				{
					// compare computers found in the workgroup provided, with our database
					if (workgroupComboBox.Text == "")
					{
						// search in the local workgroup
						computerFinder.RunWorkerAsync(new SearchArguments(SearchType.SEARCH_WORKGROUP_DOMAIN, null));
					} 
					else 
					{
						// An empty workgroup box passes null instead, which asks NetServerEnum for
						// the login domain.
						computerFinder.RunWorkerAsync(new SearchArguments(SearchType.SEARCH_WORKGROUP_DOMAIN, workgroupComboBox.Text));
					}
				} 
				else if (searchDomainRadioButton.Checked) 
				{
					// compare computers found in the domain provided, with our database
					if (domainComboBox.Text == "") 
					{
						// search in the local domain
						computerFinder.RunWorkerAsync(new SearchArguments(SearchType.SEARCH_WORKGROUP_DOMAIN, null));
					} 
					else 
					{
						computerFinder.RunWorkerAsync(new SearchArguments(SearchType.SEARCH_WORKGROUP_DOMAIN, domainComboBox.Text));
					}
				}
			} 
			else 
			{
				// Disabling the button prevents another click before the worker has finished.
				buttonStart.Enabled = false;
				if (computerFinder.IsBusy) 
				{
					computerFinder.CancelAsync();
				}
			}
		}

		/// <summary>
		/// Runs on pool threads, or on the worker for ADD_COMPUTER. The name is passed as "added"
		/// only when the remote version equals ourProtocolVersion. The finally block counts every
		/// name exactly once, even on failure or skip, which is what lets the scanned count reach
		/// the total and release the waiting worker.
		/// </summary>
		private void findComputer(object n)
		{
			string name = n as string;
            try
            {
                if (!computerFinder.CancellationPending && name.Length>0)
                {
                    // Connects with the current user's credentials. Any failure here or in the
                    // version query is logged against that computer rather than ending the scan.
                    PrintManagerProxy proxy = new PrintManagerProxy(name, PrintManagerProxy.UserCredentials.CurrentUser, false);
                    string protocolVersion = proxy.GetProtocolVersion();
                    if (protocolVersion.Equals(ourProtocolVersion))
                    {
                        addComputer(name);
                        // Locking the tracker makes the get-then-set of ++ indivisible across
                        // concurrent probes.
                        lock (this.tracker)
                        {
                            tracker.NewComputersFound++;
                        }
                    }
                }
            }
            catch (SocketException seck)
            {
                logError(name, seck.Message);
            }
            catch (Exception seck)
            {
                logError(name, seck.Message);
            }
            finally
            {
                lock (this.tracker)
                {
                    this.tracker.CurrentScanned++;
                }
                this.computerFinder.ReportProgress(tracker.CurrentScanned);
            }
		}

		/// <summary>
		/// The default DirectoryEntry binds to the current domain. Its children are searched for
		/// "OU=Domain Computers", and if none matches, the path stays empty. Names are filtered
		/// against the known list, and the result is sorted so that probes queue in name order.
		/// </summary>
		private ArrayList getActiveDirectoryComputersNotinList(ArrayList list)
		{
			ArrayList computers = new ArrayList();
			
			DirectoryEntry entry = new DirectoryEntry();
			string LDAPPath = "";
			foreach (DirectoryEntry element in entry.Children)
			{
				if (element.Name.Equals("OU=Domain Computers"))
				{
					LDAPPath = element.Path.ToString();
					break;
				}
			}
			entry.Close();
			entry.Dispose();
			
			DirectoryEntry directoryObject = new DirectoryEntry(LDAPPath);
			DirectorySearcher search = new DirectorySearcher(directoryObject);
			search.Filter = "(objectCategory=computer)";

			foreach (SearchResult result in search.FindAll()) 
			{
				// A result without a "name" property yields an empty name; findComputer skips it
				// but still counts it.
				string computerName = GetProperty(result, "name");
				if (!list.Contains(computerName.ToUpperInvariant())) 
				{
					computers.Add(computerName);
				}
			}
			search.Dispose();
			directoryObject.Close();
			directoryObject.Dispose();
			
			computers.Sort();
			return computers;
		}
		
		private void addComputer(string name) 
		{
			// Passes exactly one name to the local proxy's DetectPeers.
			localproxy.DetectPeers(new StringCollection{name});
		}
		
		private void logError(string computerName, string message) 
		{
			// Adds an "Error" event to the main window's events pane, using a resource format
			// string that takes the computer name and the message.
			MainForm.Instance.EventsPane.AddEvent("Error", "Computer", 
				String.Format(Properties.Resources.connectionErrortoComputer, computerName, message), computerName, "");
		}
		
		/// <summary>
		/// Returns the first value of the possibly multi-valued property, or an empty string if the
		/// property is absent.
		/// </summary>
		private string GetProperty(SearchResult searchResult, string PropertyName)
		{
			if (searchResult.Properties.Contains(PropertyName))
			{
				return searchResult.Properties[PropertyName][0].ToString();
			}
			else
			{
				return string.Empty;
			}
		}
		
		/// <summary>
		/// Shared by all four radio buttons and fires on both check and uncheck. The else-if order
		/// enables only the input that belongs to the checked mode.
		/// </summary>
		private void RadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			if (addComputerRadioButton.Checked)
			{
				addComputerTextBox.Enabled = true;
				workgroupComboBox.Enabled = false;
				domainComboBox.Enabled = false;
			}
			else if (searchADRadioButton.Checked)
			{
				addComputerTextBox.Enabled = false;
				workgroupComboBox.Enabled = false;
				domainComboBox.Enabled = false;
			}
			else if (searchWorkgroupRadioButton.Checked)
			{
				addComputerTextBox.Enabled = false;
				workgroupComboBox.Enabled = true;
				domainComboBox.Enabled = false;
			}
			else if (searchDomainRadioButton.Checked)
			{
				addComputerTextBox.Enabled = false;
				workgroupComboBox.Enabled = false;
				domainComboBox.Enabled = true;
			}
		}

		/// <summary>
		/// Requests cancellation and closes without waiting for the worker or for queued probes.
		/// </summary>
		private void closeButton_Click(object sender, System.EventArgs e)
		{
			if (computerFinder.IsBusy)
			{
				computerFinder.CancelAsync();
			}
			Close();
		}

		/// <summary>
		/// When re-enabling, each input is turned back on only if its mode is checked, which
		/// matches the rules in RadioButton_CheckedChanged.
		/// </summary>
		private void enableRadioButtonGroup(bool state)
		{
			bool bTrue=true;
			bool bFalse=false;
			if (state==bFalse)
			{
				addComputerRadioButton.Enabled = bFalse;
				searchADRadioButton.Enabled = bFalse;
				searchDomainRadioButton.Enabled = bFalse;
				searchWorkgroupRadioButton.Enabled = bFalse;
				addComputerTextBox.Enabled = bFalse;
				domainComboBox.Enabled = bFalse;
				workgroupComboBox.Enabled = bFalse;
			}
			else if (state==bTrue)
			{
				addComputerRadioButton.Enabled = bTrue;
				searchADRadioButton.Enabled = bTrue;
				searchDomainRadioButton.Enabled = bTrue;
				searchWorkgroupRadioButton.Enabled = bTrue;
				if (addComputerRadioButton.Checked)	addComputerTextBox.Enabled = bTrue;
				if (searchDomainRadioButton.Checked) domainComboBox.Enabled = bTrue;
				if (searchWorkgroupRadioButton.Checked) workgroupComboBox.Enabled = bTrue;
			}
		}

		private void buttonHelp_Click(object sender, EventArgs e)
		{
			HelpUtility.ShowTopic("AddComputersForm.html");
		}

		/// <summary>
		/// Disposes the designer container and then the base form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Designer layout. Resources supply the text and placement. Start is the Accept button,
		/// and Close is both the Cancel button and a DialogResult.Cancel button.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddComputersForm));
			this.addComputerRadioButton = new System.Windows.Forms.RadioButton();
			this.searchADRadioButton = new System.Windows.Forms.RadioButton();
			this.searchWorkgroupRadioButton = new System.Windows.Forms.RadioButton();
			this.searchDomainRadioButton = new System.Windows.Forms.RadioButton();
			this.workgroupComboBox = new System.Windows.Forms.ComboBox();
			this.domainComboBox = new System.Windows.Forms.ComboBox();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.buttonStart = new System.Windows.Forms.Button();
			this.addComputerTextBox = new System.Windows.Forms.TextBox();
			this.computerScannedLabel = new System.Windows.Forms.Label();
			this.newComputersFoundLabel = new System.Windows.Forms.Label();
			this.computerScannedValueLabel = new System.Windows.Forms.Label();
			this.newComputersFoundValueLabel = new System.Windows.Forms.Label();
			this.buttonClose = new System.Windows.Forms.Button();
			this.buttonHelp = new System.Windows.Forms.Button();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this.computersAlreadyKnownLabel = new System.Windows.Forms.Label();
			this.knownComputersValueLabel = new System.Windows.Forms.Label();
			this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
			this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
			this.layoutDialog = new System.Windows.Forms.TableLayoutPanel();
			this.tableLayoutPanel1.SuspendLayout();
			this.tableLayoutPanel2.SuspendLayout();
			this.tableLayoutPanel3.SuspendLayout();
			this.flowLayoutPanel1.SuspendLayout();
			this.layoutDialog.SuspendLayout();
			this.SuspendLayout();
			// 
			// addComputerRadioButton
			// 
			resources.ApplyResources(this.addComputerRadioButton, "addComputerRadioButton");
			this.addComputerRadioButton.Name = "addComputerRadioButton";
			this.addComputerRadioButton.TabStop = true;
			this.addComputerRadioButton.UseVisualStyleBackColor = true;
			this.addComputerRadioButton.CheckedChanged += new System.EventHandler(this.RadioButton_CheckedChanged);
			// 
			// searchADRadioButton
			// 
			resources.ApplyResources(this.searchADRadioButton, "searchADRadioButton");
			this.searchADRadioButton.Name = "searchADRadioButton";
			this.searchADRadioButton.TabStop = true;
			this.searchADRadioButton.UseVisualStyleBackColor = true;
			this.searchADRadioButton.CheckedChanged += new System.EventHandler(this.RadioButton_CheckedChanged);
			// 
			// searchWorkgroupRadioButton
			// 
			resources.ApplyResources(this.searchWorkgroupRadioButton, "searchWorkgroupRadioButton");
			this.searchWorkgroupRadioButton.Name = "searchWorkgroupRadioButton";
			this.searchWorkgroupRadioButton.TabStop = true;
			this.searchWorkgroupRadioButton.UseVisualStyleBackColor = true;
			this.searchWorkgroupRadioButton.CheckedChanged += new System.EventHandler(this.RadioButton_CheckedChanged);
			// 
			// searchDomainRadioButton
			// 
			resources.ApplyResources(this.searchDomainRadioButton, "searchDomainRadioButton");
			this.searchDomainRadioButton.Name = "searchDomainRadioButton";
			this.searchDomainRadioButton.TabStop = true;
			this.searchDomainRadioButton.UseVisualStyleBackColor = true;
			this.searchDomainRadioButton.CheckedChanged += new System.EventHandler(this.RadioButton_CheckedChanged);
			// 
			// workgroupComboBox
			// 
			resources.ApplyResources(this.workgroupComboBox, "workgroupComboBox");
			this.workgroupComboBox.FormattingEnabled = true;
			this.workgroupComboBox.Name = "workgroupComboBox";
			// 
			// domainComboBox
			// 
			resources.ApplyResources(this.domainComboBox, "domainComboBox");
			this.domainComboBox.FormattingEnabled = true;
			this.domainComboBox.Name = "domainComboBox";
			// 
			// progressBar
			// 
			resources.ApplyResources(this.progressBar, "progressBar");
			this.progressBar.Name = "progressBar";
			// 
			// buttonStart
			// 
			resources.ApplyResources(this.buttonStart, "buttonStart");
			this.buttonStart.Name = "buttonStart";
			this.buttonStart.UseVisualStyleBackColor = true;
			this.buttonStart.Click += new System.EventHandler(this.startButton_Click);
			// 
			// addComputerTextBox
			// 
			resources.ApplyResources(this.addComputerTextBox, "addComputerTextBox");
			this.addComputerTextBox.Name = "addComputerTextBox";
			// 
			// computerScannedLabel
			// 
			resources.ApplyResources(this.computerScannedLabel, "computerScannedLabel");
			this.computerScannedLabel.Name = "computerScannedLabel";
			// 
			// newComputersFoundLabel
			// 
			resources.ApplyResources(this.newComputersFoundLabel, "newComputersFoundLabel");
			this.newComputersFoundLabel.Name = "newComputersFoundLabel";
			// 
			// computerScannedValueLabel
			// 
			resources.ApplyResources(this.computerScannedValueLabel, "computerScannedValueLabel");
			this.computerScannedValueLabel.Name = "computerScannedValueLabel";
			// 
			// newComputersFoundValueLabel
			// 
			resources.ApplyResources(this.newComputersFoundValueLabel, "newComputersFoundValueLabel");
			this.newComputersFoundValueLabel.Name = "newComputersFoundValueLabel";
			// 
			// buttonClose
			// 
			this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.buttonClose, "buttonClose");
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.UseVisualStyleBackColor = true;
			this.buttonClose.Click += new System.EventHandler(this.closeButton_Click);
			// 
			// buttonHelp
			// 
			resources.ApplyResources(this.buttonHelp, "buttonHelp");
			this.buttonHelp.Name = "buttonHelp";
			this.buttonHelp.UseVisualStyleBackColor = true;
			this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.addComputerRadioButton, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.addComputerTextBox, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.searchADRadioButton, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.searchDomainRadioButton, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.searchWorkgroupRadioButton, 0, 3);
			this.tableLayoutPanel1.Controls.Add(this.domainComboBox, 1, 2);
			this.tableLayoutPanel1.Controls.Add(this.workgroupComboBox, 1, 3);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// tableLayoutPanel2
			// 
			resources.ApplyResources(this.tableLayoutPanel2, "tableLayoutPanel2");
			this.tableLayoutPanel2.Controls.Add(this.computerScannedLabel, 0, 0);
			this.tableLayoutPanel2.Controls.Add(this.newComputersFoundLabel, 0, 1);
			this.tableLayoutPanel2.Controls.Add(this.computerScannedValueLabel, 1, 0);
			this.tableLayoutPanel2.Controls.Add(this.newComputersFoundValueLabel, 1, 1);
			this.tableLayoutPanel2.Controls.Add(this.computersAlreadyKnownLabel, 0, 2);
			this.tableLayoutPanel2.Controls.Add(this.knownComputersValueLabel, 1, 2);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			// 
			// computersAlreadyKnownLabel
			// 
			resources.ApplyResources(this.computersAlreadyKnownLabel, "computersAlreadyKnownLabel");
			this.computersAlreadyKnownLabel.Name = "computersAlreadyKnownLabel";
			// 
			// knownComputersValueLabel
			// 
			resources.ApplyResources(this.knownComputersValueLabel, "knownComputersValueLabel");
			this.knownComputersValueLabel.Name = "knownComputersValueLabel";
			// 
			// tableLayoutPanel3
			// 
			resources.ApplyResources(this.tableLayoutPanel3, "tableLayoutPanel3");
			this.tableLayoutPanel3.Controls.Add(this.tableLayoutPanel2, 1, 0);
			this.tableLayoutPanel3.Name = "tableLayoutPanel3";
			// 
			// flowLayoutPanel1
			// 
			resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
			this.flowLayoutPanel1.Controls.Add(this.buttonHelp);
			this.flowLayoutPanel1.Controls.Add(this.buttonClose);
			this.flowLayoutPanel1.Controls.Add(this.buttonStart);
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			// 
			// layoutDialog
			// 
			resources.ApplyResources(this.layoutDialog, "layoutDialog");
			this.layoutDialog.Controls.Add(this.tableLayoutPanel1, 0, 0);
			this.layoutDialog.Controls.Add(this.flowLayoutPanel1, 0, 3);
			this.layoutDialog.Controls.Add(this.progressBar, 0, 1);
			this.layoutDialog.Controls.Add(this.tableLayoutPanel3, 0, 2);
			this.layoutDialog.Name = "layoutDialog";
			// 
			// AddComputersForm
			// 
			this.AcceptButton = this.buttonStart;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonClose;
			this.Controls.Add(this.layoutDialog);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.Name = "AddComputersForm";
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.tableLayoutPanel2.ResumeLayout(false);
			this.tableLayoutPanel2.PerformLayout();
			this.tableLayoutPanel3.ResumeLayout(false);
			this.tableLayoutPanel3.PerformLayout();
			this.flowLayoutPanel1.ResumeLayout(false);
			this.layoutDialog.ResumeLayout(false);
			this.layoutDialog.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
