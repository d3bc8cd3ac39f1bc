using System;
using System.Windows.Forms;
using Seagull.Librarian;

namespace Librarian
{
	/// <summary>
	/// Runs a task on a background thread while showing a progress form,
	/// and reports any exceptions that occur back to the caller of the
	/// Start method.
	/// </summary>
	public class LibrarianBackgroundTask
	{
		/// <summary>
		/// Provides the object to use for thread synchronization.
		/// </summary>
		private object _lock = new object();

		#region Events

		/// <summary>
		/// Event is raised from the start method on a background thread so that
		/// the task can be run.
		/// </summary>
		public event RunTaskEventHandler RunTask;

		/// <summary>
		/// Event is raised from the start method after the process has completed.
		/// </summary>
		public event TaskCompletedEventHandler TaskCompleted;

		#endregion

		#region Counstructors

		/// <summary>
		/// Constructs an instance of the Class with the given parameters.
		/// </summary>
		public LibrarianBackgroundTask(Control parent)
		{
			this._control = parent;

		}

		#endregion

		#region Properties

		/// <summary>
		/// Sets the amount of time to wait before showing the progress message.
		/// When this property is not set, the progress form will be delayed for
		/// 1500 milliseconds.
		/// </summary>
		public int ProgressFormDelay
		{
			set { this._progressFormDelay = value; }
		}

		/// <summary>
		/// Sets the caption to display on the progress form.
		/// </summary>
		public string ProgressCaption
		{
			set { this._progressCaption = value; }
		}

		/// <summary>
		/// Sets whether the cancel button on the progress form is enabled.
		/// When set to true, the user can press the cancel button to
		/// request that the task be cancelled.
		/// </summary>
		public bool AllowCancel
		{
			set { this._enableCancel = value; }
		}

		/// <summary>
		/// Toggles whether or not a MessageFilter should be used to prevent
		/// most Mouse and Keyboard events from affecting the application while
		/// the background task is being performed.
		/// </summary>
		public bool ApplyMessageFilter
		{
			set { this._applyMessageFilter = value; }
		}

		/// <summary>
		/// Sets the message to display in the progress message.
		/// </summary>
		public string ProgressMessage
		{
			set
			{
				if (this._progressForm != null)
				{
					this._progressForm.ProgressMessage = value;
				}
				else
				{
					this._progressMessage = value;
				}
			}
		}

		/// <summary>
		/// If the user clicks the Cancel button on the progress window,
		/// this property will be set to true.
		/// </summary>
		public bool Cancelled
		{
			get
			{
				bool flag;
				// _cancelled is written on the GUI thread and read from the worker, hence the
				// lock.
				lock (_lock)
				{
					flag = _cancelled;
				}
				return flag;
			}
		}

		/// <summary>
		/// Toggles whether or not the start method will automatically show
		/// the exception message (if one occurs).
		/// </summary>
		public bool ShowExceptionMessage
		{
			get { return this._showExceptionMessage; }
			set { this._showExceptionMessage = value; }
		}

		#endregion

		#region Public Members

		/// <summary>
		/// Provide for other processes to notify the progress dialog with feedback.
		/// Has no effect while the progress form is not shown.
		/// </summary>
		/// <param name="percentProgress">Integer representing percent progress.  Valid 0-100.</param>
		/// <param name="message">Custom message to be displayed.</param>
		public void ReportProgress(int percentProgress, string message)
		{
			// Calls made during the delay, before ShowDialog creates the form, are dropped rather
			// than queued.
			if (_progressForm == null || _progressForm.Created == false)
				return;
			if (percentProgress < 0 || percentProgress > 100)
				return;

			// BeginInvoke queues the update on the form's thread without blocking the worker.
			_progressForm.BeginInvoke(new DelegateProgress(ReportProgressInvoked), percentProgress, message);
		}

		private delegate void DelegateProgress(int percentProgress, string message);

		private void ReportProgressInvoked(int percentProgress, string message)
		{
			_progressForm.ProgressValue = percentProgress;
			if (string.IsNullOrEmpty(message) == false)
				_progressForm.ProgressMessage = message;
		}

		/// <summary>
		/// Sets the style of the progress bar on the progress form.
		/// </summary>
		public ProgressBarStyle ProgressBarStyle
		{
			set { this._progressStyle = value; }
		} private ProgressBarStyle _progressStyle = ProgressBarStyle.Marquee;
	
		#endregion

		#region Private Members

		private System.Threading.Timer _timer;
		private int _progressFormDelay = 1500;

		/// <summary>
		/// The Start method may catch an exception thrown in the background thread.
		/// The exception will be stored temporarily in this variable.
		/// </summary>
		private Exception _exception;
		private object[] _args;
		private bool _cancelled;
		private bool _applyMessageFilter = true;

		private ProgressForm _progressForm;
		private string _progressCaption;
		private bool _enableCancel;
		private string _progressMessage;
		private bool _showExceptionMessage = true;

		/// <summary>
		/// Control passed to the Constructor to allow this class
		/// to call Invoke on the GUI thread from a background thread.
		/// </summary>
		private Control _control;

		#endregion

		#region Private Methods		


		private delegate void DelegateVoid();

		/// <summary>
		/// Method of Start to handle the Click event when
		/// the cancel button is pressed on the progress form.
		/// </summary>
		void _progressForm_Cancel(object sender, EventArgs e)
		{
			lock (_lock)
			{
				_cancelled = true;
			}
		}

		/// <summary>
		/// Method to be called on background thread.  This method
		/// will raise the RunTask event with the parameters provided
		/// to the Start method. 
		/// </summary>
		private void Run()
		{
			try
			{
				this.RunTask(this, this._args);
			}
			catch (Exception e)
			{
				// The exception does not escape the background thread. It is reported later on the
				// GUI thread in CompleteTask.
				this._exception = e;
			}
			finally
			{
				// The finally block means CompleteTask always runs on the GUI thread, whether
				// RunTask returned or threw.
				_control.BeginInvoke(new DelegateVoid(this.CompleteTask));
			}
		}

		/// <summary>
		/// This method will be called from the GUI thread after the task is
		/// completed.  This method will close the progress message, display
		/// an exception message if one occurred, and raise the TaskComplete
		/// event with the relevant information.
		/// </summary>
		private void CompleteTask()
		{
			if (this._applyMessageFilter)
			{
				// Pairs with Enable(true) in Start, so input is restored even when the task
				// failed.
				AppMessageFilter.Enable(false);
			}

			// Close the progress message
			if (_progressForm != null)
			{
				// Closing the modal form ends ShowDialog and releases the timer thread blocked in
				// Invoke.
				_progressForm.Close();
				_progressForm = null;
			}

			if (this._exception != null && this._showExceptionMessage)
			{
				Support.HandleException(this._exception);
			}

			if (this.TaskCompleted != null)
			{
				// Handlers get the same args passed to Start, and a null exception on success.
				this.TaskCompleted(this, this._args, this._exception);
			}
		}

		/// <summary>
		/// When the timer expires, this method will be called on a background thread.
		/// It handle the timeout on the correct thread and show the progress
		/// form.
		/// </summary>
		private void OnTimer(object state)
		{
			// Invoke is synchronous and ShowDialog is modal, so this timer thread stays blocked
			// until CompleteTask closes the form.
			this._control.Invoke(new DelegateVoid(this.ShowProgressForm));
		}

		/// <summary>
		/// Utility method to show the progress form.
		/// </summary>
		private void ShowProgressForm()
		{
			if (this._applyMessageFilter)
			{
				// The modal dialog already blocks input to the rest of the application, so the
				// filter is released before it is shown.
				AppMessageFilter.Enable(false);
			}

			// If the task finished before the timer fired, CompleteTask has already nulled the
			// form. Both methods run on the GUI thread, so nothing is shown.
			if (_progressForm != null)
				this._progressForm.ShowDialog(this._control);
		}

		#endregion

		/// <summary>
		/// Starts the LibrarianBackgroundTask.  The RunTask event is raised
		/// on a background thread and the TaskCompleted event on the GUI thread.
		/// </summary>
		/// <param name="args">Arguments passed to the RunTask and TaskCompleted handlers.</param>
		public void Start(params object[] args)
		{
			this._args = args;
			this._exception = null;
			lock (_lock)
			{
				_cancelled = false;
			}

			// A negative delay skips the progress form entirely; ProgressMessage then only stores
			// its value and ReportProgress does nothing.
			if (this._progressFormDelay >= 0)
			{
				this._progressForm = new ProgressForm();

				// Set Progress Caption (if one was specified)
				if (string.IsNullOrEmpty(this._progressCaption) == false)
					this._progressForm.Text = this._progressCaption;

				// Set Progress Message if one was provided
				this._progressForm.ProgressMessage = _progressMessage;

				// Set the Progress Bar Style
				this._progressForm.ProgressBarStyle = this._progressStyle;

				// Set whether or not the cancel button is enabled
				this._progressForm.EnableCancel = this._enableCancel;
				if (this._enableCancel)
				{
					// Cancel only sets a flag. The RunTask handler must poll Cancelled to actually
					// stop.
					this._progressForm.Cancel += new EventHandler(_progressForm_Cancel);
				}

				// Start a timer since we need to display the progress form on the GUI thread.
				System.Threading.TimerCallback callback = new System.Threading.TimerCallback(this.OnTimer);
				// One-shot timer: the period is Infinite, so OnTimer fires once after the delay,
				// on a thread-pool thread.
				this._timer = new System.Threading.Timer(callback, null, this._progressFormDelay, System.Threading.Timeout.Infinite);
				
			}

			// Apply the message filter if that is what is desired.
			if (this._applyMessageFilter)
			{
				AppMessageFilter.Enable(true);
			}

			//Start the task on a new background thread
			System.Threading.ThreadStart ts = new System.Threading.ThreadStart(this.Run);
			System.Threading.Thread thread = new System.Threading.Thread(ts);
			// A background thread does not keep the process alive if the application exits
			// mid-task.
			thread.IsBackground = true;
			thread.Start();
		}
	}
}
