/*
 * Holds state shared across the whole process. ServerState keeps a lifecycle state and version
 * numbers read once from the running executable's file version. It also keeps a GUID created once
 * for each run. PerformanceMsg is an unsynchronized bag of counters and accumulated times. Its
 * averages are worked out on demand from the completed-job count, and it can be copied from
 * another instance or reset to zero.
 */
using System;
using System.Diagnostics;

namespace Seagull.BtSystem.Server
{
    /// <summary>
    /// Implements ServerState
    /// </summary>
    public static class ServerState
    {
        /// <summary>
        /// Serves as the lock target for writes to the state field.
        /// </summary>
        private static object lockObject = new object();
        
        /// <summary>
        /// The members take the implicit values 0, 1 and 2.
        /// </summary>
        public enum States
        {
            Starting,
            Running,
            Stopping
        }

        /// <summary>
        /// Because Starting is 0, this field reads as Starting until something assigns it.
        /// </summary>
        private static States state;
        public static States State
        {
            get
            {
                return state;
            }

            // Writes are serialized through lockObject, and the getter reads the field without
            // taking the lock.
            set
            {
                lock (lockObject)
                {
                    state = value;
                }
            }
        }

        /// <summary>
        /// These static initializers run once, when the type is first used. For a module whose file
        /// version parts are 10.1.2.x, VersionMajor is 10, VersionMinor 1 and VersionBuild 2.
        /// Version holds the module's FileVersion string as reported.
        /// </summary>
        private static readonly string m_version = Process.GetCurrentProcess().MainModule.FileVersionInfo.FileVersion;
        /// <summary>
        /// Starts at 1, and nothing shown here assigns it again.
        /// </summary>
        private static int m_versionId = 1;
        private static int m_versionMajor = Process.GetCurrentProcess().MainModule.FileVersionInfo.FileMajorPart;
        private static int m_versionMinor = Process.GetCurrentProcess().MainModule.FileVersionInfo.FileMinorPart;
        private static int m_versionBuild = Process.GetCurrentProcess().MainModule.FileVersionInfo.FileBuildPart;

        /// <summary>
        /// Created once per process, so each server run exposes a different InstanceGuid.
        /// </summary>
        private static Guid m_instanceGuid = Guid.NewGuid();

        public static string Version
        {
            get { return m_version; }
        }

        public static int VersionId
        {
            get { return m_versionId; }
        }

        public static int VersionMajor
        {
            get { return m_versionMajor; }
        }

        public static int VersionMinor
        {
            get { return m_versionMinor; }
        }

        public static int VersionBuild
        {
            get { return m_versionBuild; }
        }

        public static Guid InstanceGuid
        {
            get { return m_instanceGuid; }
        }
    }

    internal class PerformanceMsg
    {
        private int m_threadId;
        private int m_itemsInQ;
        private int m_XMLResponses;
        private int m_jobsProcessed;
        private int m_jobsComplete;
        private int m_retries;
        private int m_logTime;
        private int m_deserialTime;
        private int m_dbStoreTime;
        private int m_printersInDal;
        private int m_printJobsInDal;
        private int m_collectedDalPrintJobs;

        public int ThreadID
        { get { return m_threadId;} set { m_threadId = value;} }

        public int ItemsInQ
        { get { return m_itemsInQ;} set { m_itemsInQ = value;} }

        public int JobsProcessed
        { get { return m_jobsProcessed; } set { m_jobsProcessed = value; } }

        public int JobsComplete
        { get { return m_jobsComplete; } set { m_jobsComplete = value; } }

        public int XMLResponses
        { get { return m_XMLResponses; } set { m_XMLResponses = value; } }

        public int Retries
        { get { return m_retries;} set { m_retries = value;} }

        public int LogTime
        { get { return m_logTime; } set { m_logTime = value; } }

        public int DeserializeTime
        { get { return m_deserialTime; } set { m_deserialTime = value; } }

        public int DbStoreTime
        { get { return m_dbStoreTime; } set { m_dbStoreTime = value; } }

        public int PrintersInDal
        { get { return m_printersInDal; } set { m_printersInDal = value; } }

        public int PrintJobsInDal
        { get { return m_printJobsInDal; } set { m_printJobsInDal = value; } }

        public int CollectedDalPrintJobs
        { get { return m_collectedDalPrintJobs; } set { m_collectedDalPrintJobs = value; } }

        /// <summary>
        /// Uses integer division over completed jobs. For example, a LogTime of 250 with 3
        /// completed jobs gives 83, because the remainder is dropped. With zero completed jobs it
        /// returns 0 instead of throwing DivideByZeroException.
        /// </summary>
        public int AverageLogTime
        {
            get 
            {
                if (m_jobsComplete == 0)
                {
                    return 0;
                }
                return m_logTime/m_jobsComplete;
            }
        }

        /// <summary>
        /// Uses the same zero guard and truncating division as AverageLogTime.
        /// </summary>
        public int AverageDeserializeTime
        {
            get
            {
                if (m_jobsComplete == 0)
                {
                    return 0;
                }
                return m_deserialTime / m_jobsComplete;
            }
        }

        /// <summary>
        /// Uses the same zero guard and truncating division, applied to DbStoreTime.
        /// </summary>
        public int AverageDbStoreTime
        {
            get
            {
                if (m_jobsComplete == 0)
                {
                    return 0;
                }
                return m_dbStoreTime / m_jobsComplete;
            }
        }

        public PerformanceMsg()
        {
        }

        /// <summary>
        /// Copy constructor. A null rhs leaves every counter at its default of zero.
        /// </summary>
        public PerformanceMsg(PerformanceMsg rhs)
        {
            CopyVitals(rhs);
        }

        /// <summary>
        /// Copies all twelve stored counters. The averages are derived from them, so they follow
        /// automatically. A null rhs leaves this instance unchanged.
        /// </summary>
        public void CopyVitals(PerformanceMsg rhs)
        {
            if (rhs == null)
                return;
            m_threadId = rhs.m_threadId;
            m_itemsInQ = rhs.m_itemsInQ;
            m_XMLResponses = rhs.m_XMLResponses;
            m_jobsProcessed = rhs.m_jobsProcessed;
            m_jobsComplete = rhs.JobsComplete;
            m_retries = rhs.m_retries;
            m_logTime = rhs.LogTime;
            m_deserialTime = rhs.m_deserialTime;
            m_dbStoreTime = rhs.m_dbStoreTime;
            m_printersInDal = rhs.m_printersInDal;
            m_printJobsInDal = rhs.m_printJobsInDal;
            m_collectedDalPrintJobs = rhs.m_collectedDalPrintJobs;
        }

        /// <summary>
        /// Resets every counter to zero. After this, the average properties hit their zero guard
        /// and return 0.
        /// </summary>
        public void Clear()
        {
            m_threadId = 0;
            m_itemsInQ = 0;
            m_XMLResponses = 0;
            m_jobsProcessed = 0;
            m_jobsComplete = 0;
            m_retries = 0;
            m_logTime = 0;
            m_deserialTime = 0;
            m_dbStoreTime = 0;
            m_printersInDal = 0;
            m_printJobsInDal = 0;
            m_collectedDalPrintJobs = 0;

        }
    }
}
