using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

using Seagull.BtSystem.Wizard.LogDb.Common;

namespace Seagull.BtSystem.Wizard.LogDb
{
    /// <summary>
    /// Simple wrapper for a path to a upgrade script
    /// </summary>
    internal class UpgradeScriptPath
        : IComparable<UpgradeScriptPath>
    {
        private String  m_sName = String.Empty;
        private float   m_from;
        private float   m_to;
        private bool    m_bValid;

        #region properties

        public String Name { get { return m_sName; } }
        public float From { get { return m_from; } }
        public float To { get { return m_to; } }
        public bool Valid { get { return m_bValid; } }

        #endregion

        #region constants

        private static readonly string cnsUpgrade = "UpgradeDB.sql";
        /// <summary>
        /// The dot before the extension is unescaped, so any single character matches there; the
        /// match is not anchored, so text around the pattern is tolerated.
        /// </summary>
        private static readonly Regex cnRegexUpgrade = new Regex(@"UpgradeDB_(?<from>\d+\.\d+)_to_(?<to>\d+\.\d+).sql", RegexOptions.IgnoreCase);
        private static readonly string cnsFrom = "from";
        private static readonly string cnsTo = "to";

        #endregion

        #region constructors

        public UpgradeScriptPath()
        {
        }

        public UpgradeScriptPath(string sPath)
        {
            Parse(sPath);
        }

        #endregion

        #region public interface

        public bool Parse()
        {
            return Parse(this.Name);
        }

        public bool Parse(string sPath)
        {
            Reset();
            m_sName = sPath;

            if (String.IsNullOrEmpty(sPath))
            { return false; }

            string sName = Path.GetFileName(sPath);
            if (Seagull.BtSystem.Support.Utils.EqualInvariantCultureIgnoreCase(sName, cnsUpgrade))
            {
                // The plain UpgradeDB.sql file stands for the 1.0 to 1.1 step, so it sorts first
                // and joins a chain that continues from 1.1.
                m_from = 1;
                m_to = (float)1.1;
                m_bValid = true;
                return true;
            }

            Match m = cnRegexUpgrade.Match(sName);
            m_bValid = m.Success;
            if (m_bValid == false)
            { return false; }

            // convert from and to to numbers
            try
            {
                // Invariant culture keeps the dot as the decimal separator, so "1.10" parses to
                // 1.1 on any machine locale.
                m_from = Convert.ToSingle(m.Groups[cnsFrom].Value, CultureInfo.InvariantCulture);
                m_to = Convert.ToSingle(m.Groups[cnsTo].Value, CultureInfo.InvariantCulture);
            }
            catch
            { m_bValid = false; }

            // from and to must be different
            if (m_from == m_to)
            { m_bValid = false; }

            // On failure Name still holds the given path, so callers can report which file was
            // rejected.
            return m_bValid;
        }

        /// <summary>
        /// Orders by From only; two scripts with the same start version compare equal and their
        /// relative order after Sort is not fixed.
        /// </summary>
        public int CompareTo(UpgradeScriptPath rhs)
        {
            if (this.From < rhs.From)
            { return -1; }
            else if (this.From == rhs.From)
            { return 0; }
            else
            { return 1; }
        }

        #endregion

        #region private helpers

        private void Reset()
        {
            m_sName = String.Empty;
            m_from = 0.0F;
            m_to = 0.0F;
            m_bValid = false;
        }

        #endregion
    };

    /// <summary>
    /// This class encapsulates the operations need to upgrade an existing btLogDB (to the current version).
    /// </summary>
    class UpgradeHelper
    {
        #region private members

        private List<UpgradeScriptPath> m_upgradeScripts = new List<UpgradeScriptPath>();
        private float m_currentVersion;
        private float m_expectedVersion;
        private SQLScriptExecutor m_executor = new SQLScriptExecutor();
        private ProgressReporter m_reporter = ProgressReporter.Instance;
        private Logger m_logger = Logger.Instance;

        #endregion

        #region constructors

        /// <summary>
        /// Versions arrive as integers and are scaled by ConvertVersion, e.g. 110 becomes 1.1 and
        /// 1100 also becomes 1.1.
        /// </summary>
        public UpgradeHelper(int currentVerion, int expectedVersion)
        {
            this.SetCurrentVersion(currentVerion);
            this.SetExpectedVersion(expectedVersion);
        }

        #endregion

        #region public interface

        public Dictionary<string, string> Replacements { set { m_executor.Replacements = value; } }
        public string ConnectionString { set { m_executor.ConnectionString = value; } }

        /// <summary>
        /// This method initializes the upgrade helper,
        /// i.e. it looks for upgrade and checks if the working directory
        /// contains upgrade scripts for the specified version numbers,
        /// and if all upgrade scripts are available that are needed
        /// to upgrade from the current version to the expected one.
        /// </summary>
        /// <returns> true, if the upgrade scripts are available, otherwise false</returns>
        public bool Initialize()
        {
            // Clearing first lets Initialize be called again without keeping scripts from an
            // earlier scan.
            m_upgradeScripts.Clear();

            // get all upgrade files
            StringBuilder sbUpgrade = new StringBuilder(Path.GetFileNameWithoutExtension(WizardConfiguration.UpgradeDBSqlFile));
            // The search pattern is the configured file name with '*' inserted before the
            // extension, so it finds both the plain file and the versioned ones.
            sbUpgrade.Append('*');
            sbUpgrade.Append(Path.GetExtension(WizardConfiguration.UpgradeDBSqlFile));
            String []asUpgradeFiles = Directory.GetFiles(WizardConfiguration.DatabasePath, sbUpgrade.ToString());

            if ((asUpgradeFiles == null) || (asUpgradeFiles.Length < 1))
            {
                this.ReportMessage(true, Resources.IDS_WIZARD_NO_UPGRADE_FILES, new String[] { WizardConfiguration.DatabasePath });
                return false;
            }

            // parse them and check their format
            foreach (string sFilename in asUpgradeFiles)
            {
                UpgradeScriptPath oScript = new UpgradeScriptPath(sFilename);
                if (oScript.Valid == false)
                {
                    // A single unparsable name stops initialization, so no partial chain is built.
                    this.ReportMessage(true, Resources.IDS_WIZARD_INVALID_UPGRADE_FILENAME
                        , new String[] { Path.GetFileName(sFilename) });
                    return false;
                }

                m_upgradeScripts.Add(oScript);
            }

            // sort in ascending order
            m_upgradeScripts.Sort();

            // and validate the upgrade chain, i.e. if the scripts
            // need to upgrade from the current version to the
            // expected one are available
            return this.ValidateUpgradeChain();
        }

        public bool Upgrade()
        {
            // find the start version
            int iStartIndex = -1, iEndIndex = -1;
            // Upgrade assumes Initialize succeeded; GetScriptIndices reads the last list entry, so
            // an empty list would throw there.
            if (this.GetScriptIndices(out iStartIndex, out iEndIndex) == false)
            { return false; }

            // count the total amount of statements
            // this is only used for estimating the progress that's displayed for the user
            for (int i = iStartIndex; i <= iEndIndex; i++)
            {
                // Counting all blocks before running lets the executor scale progress over every
                // script in the range.
                m_executor.CountScriptBlocks(m_upgradeScripts[i].Name);
            }

            for (int i = iStartIndex; i <= iEndIndex; i++)
            {
                UpgradeScriptPath oScript = m_upgradeScripts[i];
                // The first and last flags let the executor treat the start and end of the whole
                // sequence differently from the steps in between.
                bool bFirst = i == iStartIndex;
                bool bLast = i == iEndIndex;

                this.ReportMessage(false, Resources.IDS_WIZARD_UPGRADE_FROMTO
                    , new String[] { oScript.From.ToString(), oScript.To.ToString() });

                // Stops at the first failing script; later scripts are not run.
                if (m_executor.RunScript(oScript.Name, false, bFirst, bLast) == false)
                { return false; }
            }

            return true;
        }

        #endregion

        #region private helpers(set version)

        private void SetCurrentVersion(int version)
        {
            m_currentVersion = ConvertVersion(version);
        }

        private void SetExpectedVersion(int version)
        {
            m_expectedVersion = ConvertVersion(version);
        }

        #endregion

        #region private helpers(initialization)

        private bool ValidateUpgradeChain()
        {
            float fLastTarget = 0.0f;
            bool bCurrentVersionFound = false;

            foreach (UpgradeScriptPath oScript in m_upgradeScripts)
            {
                // the first upgrade path is somewhat special:
                // it doesn't hae to start at the specified current version
                if (fLastTarget == 0.0F)
                {
                    fLastTarget = oScript.To;
                    // Versions are compared as floats for exact equality, which works because both
                    // sides come from the same decimal-to-float conversions.
                    bCurrentVersionFound = ((float)oScript.From == m_currentVersion);
                }

                // found a gap in the upgrade chain
                else if (oScript.From != fLastTarget)
                {
                    ReportMessage(true, Resources.IDS_WIZARD_UPGRADE_MISSING
                        , new String[] { fLastTarget.ToString(), oScript.From.ToString() });

                    return false;
                }

                // everything ok, update target version
                else
                {
                    fLastTarget = oScript.To;
                    bCurrentVersionFound = bCurrentVersionFound || (oScript.From == m_currentVersion);
                }
            }

            if (bCurrentVersionFound == false)
            {
                this.ReportMessage(true, Resources.IDS_WIZARD_UPGRADE_NOCURRENT
                    , new String[] { m_currentVersion.ToString() });

                return false;
            }

            // The chain may go past the expected version; only falling short is an error.
            if (fLastTarget < m_expectedVersion)
            {
                this.ReportMessage(true, Resources.IDS_WIZARD_UPGRADE_TOOLOW
                    , new String[] { m_expectedVersion.ToString(), fLastTarget.ToString() });

                return false;
            }

            return true;
        }

        #endregion

        #region private helpers

        private void ReportMessage(bool bError, string sMessage, params string[] details)
        {
            string sMsg = sMessage;
            // Messages are formatted only when details are given, so a message without arguments
            // may contain literal braces.
            if ((details != null) && (details.Length > 0))
            { sMsg = String.Format(sMessage, details); }

            if (bError == true)
            { m_logger.Error(sMsg); }
            else
            { m_logger.Info(sMsg); }

            // A zero increment shows the message without moving the progress bar.
            m_reporter.IncreaseProgressBy(0, sMsg);
        }

        private float ConvertVersion(int iVersion)
        {
            // Values of 1000 and up are read as thousandths, smaller ones as hundredths: 1205
            // becomes 1.205, 120 becomes 1.2.
            if (iVersion >= 1000)
            { return ((float)iVersion) / 1000; }
            else
            { return ((float)iVersion) / 100; }
        }

        /// <summary>
        /// This method returns the indices of the upgrade scripts needed to upgrade the
        /// current version to the target version.
        /// </summary>
		private bool GetScriptIndices(out int start, out int end)
		{
			bool bOk = true;
			int iIndex = 0;
			start = end = -1;

			// upgrade from current --> ... --> expected
			foreach (UpgradeScriptPath oScript in m_upgradeScripts)
			{
				// found start upgrade script
				if (oScript.From == m_currentVersion)
				{ start = iIndex; }

				// The search stops at the first script ending at the expected version, so the
				// range never runs past the target.
				if (oScript.To == m_expectedVersion)
				{
					end = iIndex;
					break;
				}

				iIndex++;
			}

            // error checks
            {
                // Used only to report the highest reachable version when the expected end is not
                // found.
                float target = m_upgradeScripts[m_upgradeScripts.Count - 1].To;

                // A missing start is reported before a missing end; only one message is given per
                // call.
                if (start == -1)
                {
                    this.ReportMessage(true, Resources.IDS_WIZARD_UPGRADE_NOCURRENT
                        , new String[] { m_currentVersion.ToString() });
                    bOk = false;
                }

                else if (end == -1)
                {
                    this.ReportMessage(true, Resources.IDS_WIZARD_UPGRADE_TOOLOW
                        , new String[] { m_expectedVersion.ToString(), target.ToString() });
                    bOk = false;
                }
            }

            return bOk;
		}

        #endregion
    }
}
