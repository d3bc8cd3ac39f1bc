/*
 * Shows the messages of a PmtResult in a multi-message dialog under the preview-messages title. A
 * null result leaves the message list empty.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using Seagull.BtSystem.Support;
using Seagull.BtSystem.Network;
using Seagull.BtSystem.Interfaces;
using Seagull.BtSystem.Strings;
using Seagull.BtSystem.BtStringResources;
using Seagull.BtSystem.Server;

namespace Seagull.BtSystem.Reprint
{
    public class PreviewResultsDialog : MultiMessageDialog
    {
        public PreviewResultsDialog( PmtResult result )
        {
            Text = BtStrings.IDS_PREVIEW_MESSAGES;

            Messages = new List<PmtMessage>();

            if( result != null ) 
            {
                Messages.AddRange( result.Messages );
            }
        }

    }
}
