namespace Seagull.BtSystem
{
    /// <summary>
    /// Categories of Print Job logging. This corresponds to the top level nodes of the logging tree.
    /// </summary>
    internal static class PrintJobLogged
    {
        /// <summary>
        /// Category of printjob relating to print command line
        /// </summary>
        public const int CommandLine = 0;

        /// <summary>
        /// Category of printjob relating to print job
        /// </summary>
        public const int MainJob = 1;
                
        /// <summary>
        /// Category of printjob that performed license check
        /// </summary>
        public const int LicenseCheck = 2;
                
        /// <summary>
        /// Category of printjob relating to messages invoked
        /// </summary>
        public const int Messages = 3;

        /// <summary>
        /// Category of printjob relating to print job options
        /// </summary>
        public const int Options = 4;

        /// <summary>
        /// Category of printjob relating to printed label data
        /// </summary>
        public const int Labels = 5;
    }
}
