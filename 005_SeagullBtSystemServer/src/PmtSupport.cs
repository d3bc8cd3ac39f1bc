/*
 * Supports error reporting for the data service. Support.CreateError fills a PmtMessage with the
 * service name, the local machine name, an Error severity, the given text, and the message number
 * as its numeric id. ServiceException reports the data service as its application name.
 */
using System;

using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.Diagnostics;
using Seagull.BtSystem.Support;

namespace Seagull.BtSystem.Server
{
    internal class Support
    {
        static public PmtMessage CreateError(string message, MsgNum number)
        {
            PmtMessage pmt = new PmtMessage();
            pmt.Application = BtStrings.IDS_DATASERVICE_NAME;
            pmt.Id = (int)number;
            pmt.Server = Utils.LocalMachineName;
            pmt.Severity = "Error";
            pmt.Text = message;
            pmt.Type = DataServiceTrace.CategoryBtSystemService;
            pmt.MessageResponse = BtStrings.IDS_OK;
            return pmt;
        }
    }

    internal class ServiceException : BtSystemException
    {
        public ServiceException(string message, MsgNum number)
            : base(message, number)
        {

        }

        protected override string AppName
        {
            get { return BtStrings.IDS_DATASERVICE_NAME; }
        }
    }

}
