namespace Seagull.BtSystem.DataAccess
{
    /// <summary>
    /// Field flags and related methods.
    /// </summary>
    public static class DbFlags
    {
        // Flag types.
        public const int None     = 0;   // Initialized flag.
        
        /// <summary>
        /// These values are compared as plain ints through Test and Toggle, so they must stay
        /// distinct from one another.
        /// </summary>
        public const int Key      = 1;   // Primary key field.
        public const int SubKey   = 2;   // Secondary key field.
        public const int Selected = 3;   // Field is selected in query.
        public const int Where    = 4;   // Field is part of where clause.
        public const int KeyField = Key;
    }
}
