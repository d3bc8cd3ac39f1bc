/*
 * Runs a batch of queued callbacks on thread-pool threads and shows a modal progress dialog only
 * if the batch takes longer than about a second. AddAction fills a locked queue. Execute then
 * starts a one-shot timer. Each OnActionTimer tick moves tickets into the pool, up to a cap on
 * in-flight items, and re-arms itself until the dialog counts as closed. Each ActionStart runs one
 * callback, counts it under _progressSyncObject, updates the dialog and, for the last action,
 * closes it. Execute blocks until the batch finishes or the user closes the dialog, then reports
 * which of these happened.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using System.Timers;

using Maestro.Application;

namespace Maestro.Application.ActionControl
{
    internal class ActionController
    {
        /// <summary>
        /// Outcome of Execute: ActionNotExecuted for an empty queue, ActionCancelled when the
        /// dialog closed while some actions were still uncounted, ActionCompleted otherwise.
        /// </summary>
        internal enum ActionResult
        {
            ActionNotExecuted,
            ActionCancelled,
            ActionCompleted
        };

        /// <summary>
        /// Delay of the first tick after Execute starts the timer, so dispatch begins almost at
        /// once.
        /// </summary>
        const int INITIAL_ACTION_INTERVAL = 25;     // action interval in milliseconds
        /// <summary>
        /// Delay between later ticks; OnActionTimer raises the interval to this after its first
        /// run.
        /// </summary>
        const int ACTION_INTERVAL = 250;            // action interval in milliseconds
        /// <summary>
        /// Ceiling on in-flight work items: with 20 tickets queued, the first tick starts 8 and
        /// later ticks refill slots as workers finish.
        /// </summary>
        const int MAX_WORKER_THREADS = 8;           // Limits consumption of system resources
        
        private Queue<ActionTicket> _actionQueue = new Queue<ActionTicket>();
        private object _progressSyncObject = new object();      // thread synchronization object
        /// <summary>
        /// Target that _nActionsCompleted is compared with; Execute resets it to the queue length
        /// before dispatch starts.
        /// </summary>
        private int _nTotalActionsToComplete;   
        private System.Timers.Timer _actionTimer;
        private System.Threading.WaitCallback _threadPoolCallBack;

        /// <summary>
        /// Count of in-flight work items, raised by the timer per dispatch and lowered by
        /// ActionStart when done; changed only through Interlocked.
        /// </summary>
        private int _nWorkerThreads;
        private int _nActionsCompleted;
        private ActionDialog _actionDialog;

        /// <summary>
        /// These flags are written on the UI, timer and pool threads and polled on the others,
        /// which is why they are volatile.
        /// </summary>
        private volatile bool _dialogLaunched;
        /// <summary>
        /// Besides blocking dialog calls, this ends dispatch: once true, timer ticks return without
        /// starting work or re-arming.
        /// </summary>
        private volatile bool _dialogClosed;
        private volatile bool _actionDialogShown;
        private DateTime _timeActionDialogFirstShown;
        private volatile bool _actionDialogHandleCreated;

        internal int ActionCount
        {
            // Tickets not yet handed to the pool; the number drops as timer ticks dequeue them.
            get { return _actionQueue.Count; }
        }

        internal ActionController()
        {
            _actionTimer = new System.Timers.Timer();
            // One-shot timer: it fires again only after OnActionTimer re-enables it, so ticks
            // never overlap.
            _actionTimer.AutoReset = false;
            _actionTimer.Interval = INITIAL_ACTION_INTERVAL;
            _actionTimer.Elapsed += new System.Timers.ElapsedEventHandler(OnActionTimer);

            // A single delegate reused for every work item queued to the pool.
            _threadPoolCallBack = new WaitCallback(ActionStart);
        }

        internal void AddAction(string computerName, ActionCallback actionCallback, object contextInfo)
        {
            // Locked because timer ticks dequeue from this queue on another thread.
            lock (_actionQueue)
            {
                _actionQueue.Enqueue(new ActionTicket(computerName, actionCallback, contextInfo));
                _nTotalActionsToComplete++; 
            }
        }

        internal ActionResult Execute()
        {
            var actionResult = ActionResult.ActionNotExecuted;

            if (_actionQueue.Count > 0)
            {
                _nTotalActionsToComplete = _actionQueue.Count;

                _actionDialog = new ActionDialog(_nTotalActionsToComplete);
                _actionDialog.Shown += new EventHandler(OnActionDialogShown);
                _actionDialog.HandleCreated += new EventHandler(OnActionDialogHandleCreated);
                _actionDialog.FormClosing += new FormClosingEventHandler(OnActionDialogClosing);

                //  Start timer for management of _actionQueue
                //  and for updating the progress bar on the ActionDialog
                _actionTimer.Start();

                //  Latency to allow threads in queue to complete
                var dateTimeStart = DateTime.Now;
                // Polls every 100 ms for about one second at most; a batch that finishes inside
                // this window never shows the dialog.
                while (_nActionsCompleted < _nTotalActionsToComplete)
                {
                    Thread.Sleep(100);
                    var currentTime = DateTime.Now;
                    var span = currentTime.Subtract(dateTimeStart);
                    if (span.TotalMilliseconds > 1000)
                    {
                        break;
                    }
                }
                
                //  Launch dialog if the operations not completed in the
                //  specified latency
                lock (_progressSyncObject)
                {
                    // Decided under the same lock that workers count under. Each finishing worker
                    // is therefore either counted before this test or sees _dialogLaunched true
                    // and drives the dialog itself.
                    _dialogLaunched = _nActionsCompleted < _nTotalActionsToComplete;
                }
                
                if (_dialogLaunched)
                {
                    // Blocks until the dialog closes, either through the user or through the last
                    // worker's ExternalCloseDialog call.
                    _actionDialog.ShowDialog();
                    _actionDialog.Dispose();
                    _actionDialog = null;
                }
                else
                {
                    // Marks the dialog closed so that the next timer tick returns without
                    // re-arming.
                    _dialogClosed = true;
                }
                   
                // If the user closes the dialog before the last action is counted, completed stays
                // below total and the result is ActionCancelled.
                if (_nActionsCompleted >= _nTotalActionsToComplete)
                {
                    actionResult = ActionResult.ActionCompleted;
                }
                else
                {
                    actionResult = ActionResult.ActionCancelled;
                }
            }

            return actionResult;
        }

        private void OnActionTimer(Object source, ElapsedEventArgs eventArgs)
        {
            if (_dialogClosed)
            {
                return;
            }

            int availableWorkerThreads;
            int availableCompletionPortThreads;
            ThreadPool.GetAvailableThreads(out availableWorkerThreads, out availableCompletionPortThreads);

            // The cap is compared with in-flight items. For example, if the pool reports 3 free
            // threads and 1 item is running, this tick starts 2 more.
            int workerThreadsToStart = Math.Min(MAX_WORKER_THREADS, availableWorkerThreads);
            while ((_actionQueue.Count > 0) && (_nWorkerThreads < workerThreadsToStart) && !_dialogClosed)
            {
                ActionTicket actionTicket;
                lock (_actionQueue)
                {
                    actionTicket = _actionQueue.Dequeue();
                }
                ThreadPool.QueueUserWorkItem(_threadPoolCallBack, actionTicket);
                Interlocked.Increment(ref _nWorkerThreads);
            }

            if (_dialogLaunched && _actionDialogHandleCreated && !_dialogClosed)
            {
                lock (_progressSyncObject)
                {
                    UpdateDialogProgress();
                }
            }

            if ((_actionQueue.Count > 0) || !_dialogClosed)     // continue timer for processing queue or closing action dialog
            {
                if (_actionTimer.Interval < ACTION_INTERVAL)
                {
                    // Only the first tick runs at 25 ms; every later tick waits 250 ms.
                    _actionTimer.Interval = ACTION_INTERVAL;
                }
                _actionTimer.Enabled = true;
            }
        }

        private void ActionStart(Object stateInfo)
        {
            var ticket = stateInfo as ActionTicket;

            try
            {
                ticket.CallbackMethod(ticket.ComputerName, ticket.ContextInfo);
            }
            catch (Exception exception)
            {
                // A failing callback is traced here and is still counted below, so the batch can
                // reach its total.
                if (TraceControl.TraceLevelSwitch.TraceError)
                {
                    if (string.IsNullOrEmpty(ticket.ComputerName))
                    {
                        Trace.TraceError("ActionController.ActionStart  Exception message: {0}\n",
                                            exception.Message);
                    }
                    else
                    {
                        Trace.TraceError("ActionController.ActionStart  Computer: {0}   Exception message: {1}\n",
                                            ticket.ComputerName,
                                            exception.Message);
                    }
                }
            }

            lock (_progressSyncObject)
            {
                _nActionsCompleted++;
                if (_dialogLaunched && !_dialogClosed)
                {
                    // Waits in 50 ms steps while holding the lock, so other workers and timer
                    // updates queue behind this one until the dialog handle exists.
                    while (false == _actionDialogHandleCreated)
                    {
                        Thread.Sleep(50);
                    }

                    UpdateDialogProgress();

                    //  Attempt to close the dialog here
                    if (_nActionsCompleted >= _nTotalActionsToComplete)
                    {
                        // Keeps a launched dialog visible for at least one second. If it was shown
                        // at T and the last action finishes at T+300 ms, this loops in 100 ms
                        // steps until T+1000 ms before closing it.
                        while (true)
                        {
                            if (_actionDialogShown)
                            {
                                TimeSpan latency = DateTime.Now.Subtract(_timeActionDialogFirstShown);
                                if (latency.TotalMilliseconds >= 1000.0)
                                {
                                    break;
                                }
                            }
                            Thread.Sleep(100);
                        }

                        try
                        {
                            // Checked again because the user may have closed the dialog during the
                            // wait above.
                            if (!_dialogClosed)
                            {
                                _actionDialog.ExternalCloseDialog();
                                _dialogClosed = true;
                            }
                        }
                        catch (System.InvalidOperationException)
                        {
                            // OK to eat this exception if the user canceled the dialog
                        }
                        catch (Exception exception)
                        {
                            if (TraceControl.TraceLevelSwitch.TraceError)
                            {
                                Trace.TraceError("ActionController.ActionStart   Exception Message: {0}\n",
                                                    exception.Message);
                            }
                        }
                    }
                }
            }
            // Done after the lock is released; it frees a slot that the next timer tick can fill.
            Interlocked.Decrement(ref _nWorkerThreads);
        }

        /// <summary>
        /// The UI thread disposes and clears the dialog after a user cancel without taking
        /// _progressSyncObject (a worker may hold it while invoking onto that thread), so the
        /// dialog is read once and an update that races the cancel is dropped.
        /// </summary>
        private void UpdateDialogProgress()
        {
            ActionDialog actionDialog = _actionDialog;
            try
            {
                if (!_dialogClosed && actionDialog != null)
                {
                    actionDialog.ExternalUpdateProgress(_nActionsCompleted);
                }
            }
            catch (System.InvalidOperationException)
            {
                // OK to eat this exception if the user canceled the dialog
            }
        }

        //  Ensures that the ActionDialog instance is not closed prior
        //  to being shown.
        private void OnActionDialogShown(Object sender, EventArgs eventArgs)
        {
            _actionDialogShown = true;
            // Starts the one-second minimum display time that the last worker checks before
            // closing the dialog.
            _timeActionDialogFirstShown = DateTime.Now;
        }

        // Ensures that the ExternalUpdateProgress method is not called on
        // the ActionDialog prior to the ActionDialog handle being created.
        private void OnActionDialogHandleCreated(Object sender, EventArgs eventArgs)
        {
            _actionDialogHandleCreated = true;
        }

        private void OnActionDialogClosing(Object sender, EventArgs eventArgs)
        {
            // Any closing, a user cancel included, stops dispatch and progress updates; tickets
            // still in the queue are never run.
            _dialogClosed = true;
        }
    }
}
