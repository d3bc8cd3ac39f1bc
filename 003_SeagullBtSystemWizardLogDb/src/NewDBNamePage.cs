using System;
using System.Windows.Forms;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.UI;

namespace Seagull.BtSystem.Wizard.LogDb
{
    /// <summary>
    /// New database name page
    /// </summary>
    public partial class NewDBNamePage : BaseActionPage
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public NewDBNamePage()
        {
            BasicInitialization();
            this.Title = BtStrings.IDS_WIZARD_NEW_DB;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="sTitle">Title of the page.</param>
        /// <param name="parent">Note that the parent must be in the same assembly.</param>
        /// <param name="config">The configuration parameter is where all configuration data will be stored.</param>
        internal NewDBNamePage(
            string sTitle,
            IWizardController parent,
            WizardConfiguration config)
            : base(sTitle, parent, config)
        {
            BasicInitialization();
        }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// Invokes On Activate Event.
        /// </summary>
        /// <param name="direction">Direction.</param>
        /// <param name="bRefresh">Refresh.</param>
        /// <returns><c>true</c> if opertation succeed; otherwise, <c>false</c>.</returns>
        public override bool Activate(ENavigation direction, bool bRefresh)
        {
            // The base page may refuse activation; in that case the text box and buttons are left
            // untouched.
            if (false == base.Activate(direction, bRefresh))
            {
                return false;
            }

            this.m_txtNewDB.Focus();

            // On a refresh the typed name is kept as it is, and the button state is not recomputed
            // here.
            if (bRefresh)
            {
                this.m_txtNewDB.Focus();
                return true;
            }

            // Only forward arrival reloads the name from the configuration, so coming back keeps
            // whatever the user typed.
            if (direction == ENavigation.Forward)
            {
                this.m_txtNewDB.Text = this.m_config.NewDatabaseName;
            }

            this.UpdateButtons();
            return true;
        }

        /// <summary>
        /// Invokes On Deactivate Event.
        /// </summary>
        /// <param name="direction">Direction.</param>
        /// <returns><c>true</c> if opertation succeed; otherwise, <c>false</c>.</returns>
        public override bool Deactivate(ENavigation direction)
        {
            if (false == base.Deactivate(direction))
            {
                return false;
            }

            // Trimming before storing means a name of only spaces is saved as empty.
            this.m_txtNewDB.Text = this.m_txtNewDB.Text.Trim();
            this.m_config.NewDatabaseName = this.m_txtNewDB.Text;
            // Leaving this page in either direction marks the run as creating a new database.
            this.m_config.CreateNewDatabase = true;

            return true;
        }

        #endregion Public Methods

        #region Protected Methods

        /// <summary>
        /// Do the changes to the Navigation buttons.
        /// </summary>
        protected override void UpdateButtons()
        {
            // Without a controller there is nowhere to send button updates.
            if (m_parent == null)
            {
                return;
            }

            NavigationButtonMessage msgNext = this.NextButtonMessage;
            NavigationButtonEventArgs args = this.NavigationEventArgs;
            // Clearing first keeps messages from earlier updates from being sent again.
            args.Clear();

            // Next is enabled for any non-empty text, including text that is only spaces, since
            // trimming happens on Deactivate.
            msgNext.Enabled = (string.IsNullOrEmpty(this.m_txtNewDB.Text) == false);

            args.Messages.Add(msgNext);
            m_parent.UpdateNavigationButtons(args);
        }

        #endregion Protected Methods

        #region Private Methods

        /// <summary>
        /// Basic initialization code.
        /// </summary>
        private void BasicInitialization()
        {
            this.InitializeComponent();
            // Swaps any resource-ID text on the label for its display string after the designer
            // has set it.
            UiHelper.ReplaceIDSString(this.lblNewDB);
        }

        #endregion Private Methods
    }
}
