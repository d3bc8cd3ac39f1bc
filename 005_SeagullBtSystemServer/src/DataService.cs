using System;
using Seagull.BtSystem.Interfaces;

namespace Seagull.BtSystem.Server
{
    /// <summary>
    /// The root remote object (a well-known singleton registered by the service): it hands each
    /// client the objects that do the work, bound to the service's job queues.
    /// </summary>
    public class DataService : MarshalByRefObject, IDataServices
    {
        /// <summary>
        /// The singleton lives as long as the service.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        public IServerProperties GetProperties()
        {
            return new ServerProperties();
        }

        public IMessageLog GetMessageLog()
        {
            return new MessageLog(DataServiceSingleton.MessageJobThread);
        }

        public IBtPrintJob GetBtPrintJob()
        {
            return new BtPrintJob(DataServiceSingleton.PrintResponseJobThread, DataServiceSingleton.PrintEventsMonitor);
        }

        public IPrintService GetPrintService()
        {
            return new PrintService(DataServiceSingleton.PrintServiceJobThread);
        }

        public ISecurityLog GetSecurityLog()
        {
            return new SecurityLog(DataServiceSingleton.SecurityJobThread);
        }

        public IQuery GetQuery()
        {
            return new Query();
        }

        public ISystemData GetSystemData()
        {
            return new SystemData();
        }

        public IMaintainDb GetDatabaseMaintenance()
        {
            return new DatabaseMaintenance();
        }
    }
}
