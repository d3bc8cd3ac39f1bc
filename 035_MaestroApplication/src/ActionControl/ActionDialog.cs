using System;
using System.Windows.Forms;
using System.Threading;

namespace Maestro.Application.ActionControl
{
    public partial class ActionDialog : Form
    {
        #region Fields - Private
        private Int32  _nTotalActions;
 
        /// <summary>
        /// Written on the UI thread in FormClosing and read by the worker threads that call the
        /// External methods.
        /// </summary>
        private volatile Boolean    _dialogClosing = false;    //  Whether this dialog is in the process of closing
        private Boolean _dialogCancelled = false;             //  True if dialog cancelled by the user

        #endregion

        #region Public Methods
        
        /// <summary>
        /// Accessor for checking whether the dialog was cancelled by the user
        /// </summary>
        public Boolean ActionDialogCancelled
        {
            get 
            { 
                return _dialogCancelled; 
            }
        }

        public ActionDialog( int totalActions )
        {
            _nTotalActions = totalActions;
            InitializeComponent();
        }

        /// <summary>
        /// Receives progress report from external client and safely processes it
        /// by invoking on the main UI thread.
        /// </summary>
        /// <param name="nActionsCompleted">Number of actions completed</param>
        public void ExternalUpdateProgress( int nActionsCompleted )
        {
            // Skips work once closing has begun. Only counts above the bar's current value are
            // sent, so the bar never moves back and repeated counts cost no cross-thread call.
            if ( false == _dialogClosing && actionProgressBar.Value < nActionsCompleted )
            {
                UpdateProgressEventArgs args = new UpdateProgressEventArgs( nActionsCompleted );

                // Invoke blocks the calling thread until UpdateProgress has run on the UI thread.
                // The sender is the calling thread, not this form.
                Invoke( new UpdateProgressHandler( UpdateProgress ), Thread.CurrentThread, args );
            }
        }

        public void ExternalCloseDialog()
        {
            if ( false == _dialogClosing )
            {
                // The flag can still change between this check and the invoked Close; Close on a
                // form that is already closing goes through FormClosing again.
                Invoke( new CloseDialogHandler( CloseActionDialog ), Thread.CurrentThread, new EventArgs() );
            }
        }

        /// <summary>
        /// Close the current instance of ActionDialog, needs to be invoked as it's shared between 
        /// threads (it is updated from one thread, i.e. where the action happens, and read from 
        /// another, i.e. main UI thread in this case).
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="eventArgs">Event arguments</param>
        private void CloseActionDialog(Object sender, EventArgs eventArgs)
        {
            _dialogClosing = true;
            this.Close();
        }

        #endregion

        #region Event Handling

        /// <summary>
        /// Updates the progress bar based on the new value of ActionsCompleted
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="eventArgs">Event arguments</param>
        private void UpdateProgress( Object sender, UpdateProgressEventArgs eventArgs )
        {
            // Counts above the total are dropped, because a Value above Maximum makes ProgressBar
            // throw ArgumentOutOfRangeException.
            if (eventArgs.ActionsCompleted <= _nTotalActions)
            {
                actionProgressBar.Value = eventArgs.ActionsCompleted;
            }
        }

        /// <summary>
        /// Initializes the progress bar control
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event arguments</param>
        private void ActionDialog_Load(object sender, EventArgs e)
        {
            // Only once this form is loaded, will actionProgressBar exist for setting initial parameter values
            this.actionProgressBar.Minimum = 0;
            // With 0 total actions the bar shows empty and every positive count is dropped above.
            this.actionProgressBar.Maximum = _nTotalActions;
            this.actionProgressBar.Value = 0;
        }

        private void ActionDialog_Closing(object sender, FormClosingEventArgs e)
        {
            // A close that did not come through CloseActionDialog was started by the user.
            if ( false == _dialogClosing )
            {
                _dialogCancelled = true;
            }
            // Set before the form goes away, so later External calls stop invoking onto it.
            _dialogClosing = true;
        }

        #endregion

        #region Delegates, Enumerations - Public

        /// <summary>
        /// Delegate for closing the dialog on the UI thread.
        /// </summary>
        public delegate void CloseDialogHandler( Object sender, EventArgs eventArgs );

        #endregion Delegates, Enumerations - Public


        #region Delegates, Enumerations - Private

        /// <summary>
        /// Delegate for updating progress on the UI thread
        /// held within this form.
        /// </summary>
        /// <param name="sender">Source of the event</param>
        /// <param name="e">Event arguments</param>
        private delegate void UpdateProgressHandler( Object sender, UpdateProgressEventArgs e );

        #endregion

        #region Support Classes

        private class UpdateProgressEventArgs : EventArgs
        {
            private Int32 _nActionsCompleted;

            internal UpdateProgressEventArgs(Int32 nActionsCompleted)
            {
                _nActionsCompleted = nActionsCompleted;
            }

            internal Int32 ActionsCompleted
            {
                get
                {
                    return _nActionsCompleted;
                }
            }
        }

        #endregion
    }
}
