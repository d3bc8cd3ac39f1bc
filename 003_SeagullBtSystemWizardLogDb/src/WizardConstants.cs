/*
 * Defines the messages pages use to ask the wizard to change its navigation buttons. Each
 * NavigationButtonMessage names one button and may carry an enabled state, a visible state, a
 * caption and a dialog result. NavigationButtonEventArgs collects these messages in a list, which
 * pages clear and refill before handing it to their parent.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Seagull.BtSystem.Wizard.LogDb
{

    public class NavigationButtonMessage
    {
        #region Public Properties

        public ENavigationButtons Id
        {
            get { return m_button; }
            set { m_button = value; }
        }

        /// <summary>
        /// Enabled and Visible are nullable. They stay null unless a constructor or setter gives a
        /// value, and Reset makes them null again.
        /// </summary>
        public bool? Enabled
        {
            get { return m_bEnable; }
            set { m_bEnable = value; }
        }

        public bool? Visible
        {
            get { return m_bVisible; }
            set { m_bVisible = value; }
        }

        public string Text
        {
            get { return m_sText; }
            set { m_sText = value; }
        }

        public DialogResult Result
        {
            get { return m_result; }
            set { m_result = value; }
        }
        #endregion //public properties

        #region Private Fields
        private ENavigationButtons m_button;
        private bool? m_bEnable = null;
        private bool? m_bVisible = null;
        private string m_sText;
        private DialogResult m_result;
        #endregion // private fields

        #region Public methods
        public NavigationButtonMessage(ENavigationButtons id)
        {
            m_button = id;
        }

        public NavigationButtonMessage(ENavigationButtons id, string sText)
            : this(id)
        {
            m_sText = sText;
        }
      
        /// <summary>
        /// Each longer constructor calls the next shorter one and then sets its extra field, so
        /// every overload records the button id first.
        /// </summary>
        public NavigationButtonMessage(ENavigationButtons id, bool bEnabled, bool bVisible)
            : this(id)
        {
            m_bEnable = bEnabled;
            m_bVisible = bVisible;
        }

        public NavigationButtonMessage(ENavigationButtons id, bool bEnabled, bool bVisible, string sText)
            : this(id, bEnabled, bVisible)
        {
            m_sText = sText;
        }

        public NavigationButtonMessage(ENavigationButtons id, bool bEnabled, bool bVisible, string sText, DialogResult result)
            : this(id, bEnabled, bVisible, sText)
        {
            m_result = result;
        }

        /// <summary>
        /// Reset clears every setting except the button id, so the same message can be refilled for
        /// the same button.
        /// </summary>
        public void Reset()
        {
            m_bEnable = null;
            m_bVisible = null;
            m_sText = null;
            m_result = DialogResult.None;
        }
        #endregion //public methods
    }

    public class NavigationButtonEventArgs : EventArgs
    {
        #region Public Properties

        public List<NavigationButtonMessage> Messages
        {
            get { return m_messages; }
            // The setter replaces the whole list, and whatever list is assigned is what Clear and
            // the pages' Add calls act on afterwards.
            set { m_messages = value; }
        }
        #endregion //public properties

        #region Private fields

        private List<NavigationButtonMessage> m_messages = new List<NavigationButtonMessage>();

        #endregion //private fields

        #region Public methods
        /// <summary>
        /// Messages are copied into the list in array order, and calling with no arguments leaves
        /// the list empty.
        /// </summary>
        public NavigationButtonEventArgs(params NavigationButtonMessage[] messages)
        {
            // Argument may be null
            if (messages == null)
                return;
            foreach (var msg in messages)
            {
                m_messages.Add(msg);
            }
        }

        public void Clear()
        {
            m_messages.Clear();
        }
        #endregion public methods
    }
}
