/*
 * Runs a small dialog whose progress bar either steps forward on a 300 ms timer or is set by
 * outside code through Value, and which closes when its State is set to Terminated or the user
 * cancels. The Shown handler is where things start: it sets the running flag, may widen the form
 * to fit the prompt, and starts the timer if AutoIncrease was already on. Each timer tick checks
 * State, then the tick count, then advances the bar. The cancel button is both the accept and the
 * cancel button, so Enter and Escape both press it.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using Seagull.BtSystem.UI;
using Seagull.BtSystem.UI.Properties;

namespace Seagull.BtSystem.Wizard.LogDb
{
    internal partial class FrmProgressBar : Form
    {
        #region Public Properties

        /// <summary>
        /// Setting Value writes the bar, then tells OnProgressChange subscribers the new bar value
        /// as the percentage along with the current UserState. Normal timer steps write the bar
        /// directly and raise no event, so only explicit sets and the wrap back to zero raise it.
        /// </summary>
        public int Value
        {
            get
            {
                return m_progress.Value;
            }
            set
            {
                m_progress.Value = value;
                if (OnProgressChangeEvent != null)
                {
                    OnProgressChangeEvent(m_progress,
                                          new ProgressChangedEventArgs(m_progress.Value, m_userState));
                }
            }
        }

        /// <summary>
        /// The amount added on each tick while auto-increase runs. It starts at 1, so a sweep from
        /// 0 to 100 takes 100 ticks, about 30 seconds at 300 ms.
        /// </summary>
        public int Increment
        {
            get
            {
                return m_increment;
            }
            set
            {
                m_increment = value;
            }
        }

        public object UserState
        {
            get
            {
                return m_userState;
            }
            set
            {
                m_userState = value;
            }
        }

        public string Prompt
        {
            get
            {
                return m_prompt.Text;
            }
            set
            {
                m_prompt.Text = value;
            }
        }

        public bool AutoIncrease
        {
            get
            {
                return m_autoIncrease;
            }
            // Turning this on before the form is shown only records the flag, because the Shown
            // handler starts the timer later. Turning it off stops the timer at once.
            set
            {
                m_autoIncrease = value;
                if (m_autoIncrease)
                {
                    if (m_shown)
                    {
                        m_timer.Start();
                    }

                }
                else
                {
                    m_timer.Stop();
                }
            }
        }

        public ThreadState State
        {
            get
            {
                return m_state;
            }
            // If outside code sets Terminated while the timer runs, the next tick fills the bar
            // and closes the form.
            set
            {
                m_state = value;
            }
        }
        #endregion // public properties

        #region Private Fields
        private object m_userState;
        private bool m_autoIncrease = false;
        private bool m_shown = false;
        private int m_increment = 1;
        private ThreadState m_state = ThreadState.Initialized;
        /// <summary>
        /// Holds the handlers behind the OnProgressChange event accessors below.
        /// </summary>
        private ProgressChangedEventHandler OnProgressChangeEvent;
        /// <summary>
        /// Counts ticks since the form was shown. The Shown handler resets it to zero.
        /// </summary>
        private int m_counter;
        #endregion //private fields

        #region Public methods

        //============================================================================
        // Constructor
        //============================================================================
        public FrmProgressBar()
        {
            InitializeComponent();

            m_shown = false;
            m_autoIncrease = false;
            m_state = ThreadState.Initialized;
            Icon = Seagull.BtSystem.UI.Properties.Resources.Database_Setup;
        }

        //============================================================================
        // Allow subscription to OnProgressChange event in order to implement a thread 
        // safe way to update the progress bar (e.g. by using BackgroundWorker)
        //============================================================================
        public event ProgressChangedEventHandler OnProgressChange
        {
            add
            {
                // Adding and removing handlers both lock the form instance, so changes to the
                // handler list from different threads happen one at a time.
                lock (this)
                {
                    OnProgressChangeEvent += value;
                }
            }
            remove
            {
                lock (this)
                {
                    OnProgressChangeEvent -= value;
                }
            }
        }
        #endregion //public methods

        #region Event Handlers

        private void FrmProgressBar_Shown(object sender, EventArgs e)
        {
            m_shown = true;
            // Widens the form when the prompt takes more than 90% of it. For example, with a form
            // 400 wide and a prompt 380 wide, 380 > 360, so Width becomes 380 + 38 = 418.
            if (m_prompt.Width > Width - Width/10)
            {
                Width = m_prompt.Width + m_prompt.Width/10;
            }
            if (m_autoIncrease)
            {
                m_timer.Start();
            }
            m_state = ThreadState.Running;
            m_counter = 0;
        }

        private void m_timer_Tick(object sender, EventArgs e)
        {
            // This check runs before the bar advances, so a termination set between ticks ends the
            // dialog on the very next tick.
            if (m_state == ThreadState.Terminated)
            {
                m_progress.Value = 100;
                m_timer.Stop();
                Close();
                DialogResult = DialogResult.Abort;
                return;
            }
            // in order to prevent someone from accidentally canceling by moving a file
            // onto the cancel button, wait a few seconds after the dialog is displayed to the
            // user before enabling the cancel button.  After the dialog appears once, 
            // leave the cancel button enabled.
            if (!m_cancelButton.Enabled)
            {
                m_cancelButton.Enabled = true; 
            }
            m_counter++;
      
            // After 3 seconds of operation, begin displaying the progress bar.
            // This not only gives us instant feedback that work is being done for
            // really quick operations, but is also helping the form to be docked 
            // into the center of the screen. Don't ask me why...
            if(m_counter > 10 && Opacity == 0.0)
            {
                // The counter must be above 10, which first happens on the 11th tick, about 3.3 s
                // at 300 ms. Because the test also needs zero opacity, this switch happens once.
                Opacity = 100.0;
            }
            // The bar is capped at 100 and wraps on the following tick. With Increment 7 and the
            // bar at 98, 105 >= 100 sets it to 100. The next tick sees 100 and sets Value to 0
            // through the property, which raises the progress event.
            if (m_progress.Value < 100)
            {
                if (m_progress.Value + m_increment >= 100)
                {
                    m_progress.Value = 100;
                }
                else
                {
                    m_progress.Value = m_progress.Value + m_increment;
                }
            }
            else
            {
                Value = 0;
            }
        }


        private void FrmProgressBar_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stopping the timer here means no tick can run against a form that is closing.
            m_timer.Stop();
        }

        private void m_cancelButton_Click(object sender, EventArgs e)
        {
            // The timer stops right away, so the tick's Terminated branch never runs for a cancel.
            // Setting DialogResult to Cancel is what ends a modal dialog.
            m_state = ThreadState.Terminated;
            m_timer.Stop();
            m_cancelButton.Enabled = false;
            DialogResult = DialogResult.Cancel;
        }
        #endregion //event handlers
    }
}
