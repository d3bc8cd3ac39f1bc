/*
 * Holds the general and vault settings as lazily loaded static singletons.
 */
using Seagull.Librarian;
using Seagull.Librarian.Core;
using Seagull.Security;

namespace Librarian
{
    internal class VaultManagerSettings
    {
        #region Private Fields

        static GeneralSettings _generalSettings;
        static VaultSettings _vaultSettings;
        #endregion

        #region Public Properties

        public static GeneralSettings GeneralSettings
        {
            get
            {
                // Built and loaded only on first access; every later read returns the same object,
                // so changes made to it are seen by all callers.
                if (_generalSettings == null)
                {
                    _generalSettings = new GeneralSettings();
                    _generalSettings.Load();
                }
                return _generalSettings;
            }
        }

        public static VaultSettings VaultSettings
        {
            get
            {
                if (_vaultSettings == null)
                {
                    // Unlike GeneralSettings, this object comes from a static Load factory rather
                    // than a constructor.
                    _vaultSettings = VaultSettings.Load();
                }
                return _vaultSettings;
            }
        }
        #endregion
    }
}
