/*
 * Defines wizard steps, each wrapping an optional page and deciding where the wizard goes next.
 * The base step passes entry and exit to the page's Activate and Deactivate, treats a step with no
 * page as always passing, and compares steps by Id alone. NewDBNameStep prepares for a new
 * database on forward entry, and on forward exit checks that the name is valid and not already in
 * use. SQLSelectServerStep tests the connection and lists the databases on forward exit, then
 * picks the next step from what it found.
 */
using System;
using Seagull.BtSystem.UI;

namespace Seagull.BtSystem.Wizard.LogDb
{
    internal class BaseWizardStep : IWizardStep, IEquatable<IWizardStep>
    {
        #region Public Properties

        public EWizardSteps Id
        {
            get { return m_Id; }
        }

        public IWizardPage Page
        {
            get { return m_page; }
            set { m_page = value; }
        }

        public bool Enabled
        {
            get { return m_bEnabled; }
            set { m_bEnabled = value; }
        }

        public bool IsFirst
        {
            get { return m_bFirst; }
            set
            {
                // The first and last flags are passed on to the page only if one is attached at
                // the time of setting, so a page assigned later does not get them.
                m_bFirst = value; if (m_page != null)
                {
                    m_page.IsFirst = value;
                }
            }
        }

        public bool IsLast
        {
            get { return m_bLast; }
            set
            {
                m_bLast = value;
                if (m_page != null)
                {
                    m_page.IsLast = value;
                }
            }
        }
        #endregion //public properties

        #region Protected Fields

        protected EWizardSteps m_Id;
        protected WizardConfiguration m_config = WizardConfiguration.Instance;
        protected IWizardPage m_page;
        protected bool m_bEnabled = true;
        protected Logger m_Logger;
        protected bool m_bFirst;
        protected bool m_bLast;
        #endregion //protected fields

        #region Public methods
        // ========================================================================
        // constructor
        // ========================================================================
        public BaseWizardStep(EWizardSteps id)
        {
            m_Id = id;
            m_Logger = Logger.Instance;
        }
        public BaseWizardStep(EWizardSteps id, IWizardPage page)
            : this(id)
        {
            m_page = page;
        }

        // typically derived classes override this function
        public virtual IWizardStep CalculateNext()
        {
            return null;
        }

        // typically derived classes override this function
        public virtual bool OnEnter(ENavigation direction, bool bRefresh)
        {
            // A step with no page always passes. Otherwise the page's Activate result decides.
            return Page == null || Page.Activate(direction, bRefresh);
        }

        // typically derived classes override this function
        public virtual bool OnLeave(ENavigation direction)
        {
            return Page == null || Page.Deactivate(direction);
        }

        public bool Equals(IWizardStep rhs)
        {
            if (rhs == null)
            {
                return false;
            }
            // Optimization for a common success case.
            if (ReferenceEquals(this, rhs))
            {
                return true;
            }

            // Two different step objects with the same Id count as equal, whatever their pages or
            // flags.
            return m_Id == rhs.Id;
        }
        #endregion //public methods
    }

    internal class NewDBNameStep : BaseWizardStep
    {
        public NewDBNameStep(IWizardPage page)
            : base(EWizardSteps.NewDBName, page)
        {
        }
        public override bool OnEnter(ENavigation direction, bool bRefresh)
        {
            if (!base.OnEnter(direction, bRefresh))
            {
                return false;
            }

            // Entering backwards skips setup, so the configuration keeps what it had when the user
            // passed forward.
            if (direction != ENavigation.Forward)
            {
                return true; 
            }
            // set all data source sentinels to true since we have not selected one in this path to SetDB page
            m_config.CreateNewDatabase = true;
            WizardEngine engine = WizardEngine.Instance;
            // if we did not successfully install a database we need to enumerate our databases so we can verify our
            // name is unique.
            if (!m_config.InstallNewSqlInstance)
            {
                // Databases are listed only when the list is null or empty, so an existing list is
                // reused rather than fetched again.
                if (m_config.AllDatabases == null || m_config.AllDatabases.Count == 0)
                {
                    engine.EnumerateDatabases(false);
                }
            }
            return true;
        }


        public override bool OnLeave(ENavigation direction)
        {
            if (!base.OnLeave(direction))
            {
                return false;
            }

            // Only forward exits check the name. Going back never fails here.
            if (direction != ENavigation.Forward)
            {
                return true;
            }

            if (!m_config.IsValidDatabaseName(m_config.NewDatabaseName))
            {
                m_Logger.Error(SeagullMessage.MsgNum.IDS_DB_NAME_INVALID, m_config.NewDatabaseName);
                return false;
            }
            // The lookup uses the name in invariant lowercase, so a name that differs only in case
            // from a listed key counts as a duplicate.
            if (m_config.AllDatabases != null && m_config.AllDatabases.ContainsKey(m_config.NewDatabaseName.ToLowerInvariant()))
            {
                m_Logger.Error(SeagullMessage.MsgNum.IDS_LOG_DB_EXISTS, m_config.NewDatabaseName);
                return false;
            }
            
            return true;
        }


        public override IWizardStep CalculateNext()
        {
            WizardFactory factory = WizardFactory.Instance;
            // A local server goes on to Maintenance, and any other server goes to ReadyToSetup.
            if (DataSourceNameHelper.IsLocalSQLServer(m_config.FinalDataSourceServerName))
            {
                return factory.CreateStep(EWizardSteps.Maintenance);
            }
            return factory.CreateStep(EWizardSteps.ReadyToSetup);
        }
    }

    internal class SQLSelectServerStep : BaseWizardStep
    {
        public SQLSelectServerStep(IWizardPage page)
            : base(EWizardSteps.SQLSelectServer, page)
        {
        }
        public override bool OnLeave(ENavigation direction)
        {
            if (!base.OnLeave(direction))
            {
                return false;
            }

            if (direction != ENavigation.Forward)
            {
                return true;
            }

            WizardEngine engine = WizardEngine.Instance;
            // A non-local server is refused before any connection attempt when the engine reports
            // that remote databases are not supported.
            if (!DataSourceNameHelper.IsLocalSQLServer(m_config.ExistingDataSourceServerName) && !engine.RemoteDatabasesSupported())
            {
                m_Logger.Info(SeagullMessage.MsgNum.IDS_CANT_CONNECT_VERSION, BtStringResources.BtStrings.IDS_ENTERPRISE_PRINT_SERVER);
                return false;
            }
            // Databases are listed only after the connection test passes. The login-error flag is
            // checked after that, so either failure blocks the step.
            bool bSuccess = engine.TestDatabaseConnection();

            // if login finally succeeded, enumerate databases
            
            if (bSuccess)
            {
                engine.EnumerateDatabases(false);
            }

            // check for log failed error
            if (!bSuccess || m_config.DatabaseServerLoginError)
            {
                m_Logger.Error(SeagullMessage.MsgNum.IDS_BAD_DATASOURCE, m_config.ExistingDataSourceName);
                return false;
            }
            return true;
        }

        public override IWizardStep CalculateNext()
        {
            WizardFactory factory = WizardFactory.Instance;
            // When the server reports no database versions, the wizard goes straight to naming a
            // new database.
            if (m_config.DSDatabaseVersions == null || m_config.DSDatabaseVersions.Count == 0)
            {
                return factory.CreateStep(EWizardSteps.NewDBName);
            }
            // Silent Mode: selected server already contains a database which has been designated as the 
            // new database
            if (m_config.SilentMode && !string.IsNullOrEmpty(m_config.NewDatabaseName) &&
                m_config.DSDatabaseNames != null && m_config.AllDatabases != null &&
                !m_config.AllDatabases.ContainsKey(m_config.NewDatabaseName.ToLowerInvariant()))
            {
                // This branch needs silent mode, a new name, both database collections present,
                // and a name missing from AllDatabases. In any other case the wizard goes to
                // SelectDB.
                return factory.CreateStep(EWizardSteps.NewDBName);
            }
            return factory.CreateStep(EWizardSteps.SelectDB);
        }
    }
}
