using System;
using System.Threading;

namespace Seagull.BtSystem.Server
{
    /// <summary>
    /// Wrapper class to encapsulate data specific to work item
    /// </summary>
    public interface IUserWorkItem
    {
        /// <summary>
        /// An estimate of the item's payload in bytes, as each work item computes it.
        /// </summary>
        int DataSize { get;}
        bool Complete { get; }

        /// <summary>
        /// Retry state; RetryLimitExceeded reports when RetryCount has gone past RetryLimit.
        /// </summary>
        bool IsInRetryMode { get; }
        int RetryCount { get; }
        TimeSpan RetryTimeout { get; set; }
        int RetryLimit { get; set; }
        bool RetryLimitExceeded { get; }
        Exception OpException { get; }
        WaitCallback GetCallback();
    }
}
