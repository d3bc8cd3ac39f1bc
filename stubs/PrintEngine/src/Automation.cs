// Stands in for the print engine's COM automation interface that the data service drives: XMLScript
// runs the script through the same runner as the SDK stand-in.
using System;
using System.Collections.ObjectModel;

namespace BarTender
{
    public interface Application
    {
        int BuildNumber { get; }

        void Quit(BtSaveOptions saveOptions);

        string XMLScript(string script, BtXMLSourceType sourceType, ref Messages messages);
    }

    public class ApplicationClass : Application
    {
        private bool _quit;

        /// <summary>
        /// Throws once the engine has quit, as a gone engine does.
        /// </summary>
        public int BuildNumber
        {
            get
            {
                if (_quit)
                    throw new InvalidOperationException("The print engine has quit.");
                return 0;
            }
        }

        public void Quit(BtSaveOptions saveOptions)
        {
            _quit = true;
        }

        public string XMLScript(string script, BtXMLSourceType sourceType, ref Messages messages)
        {
            if (_quit)
                throw new InvalidOperationException("The print engine has quit.");
            Seagull.BarTender.Print.Messages results = new Seagull.BarTender.Print.Messages();
            string response = Seagull.BarTender.Print.Script.Run(script, results);
            messages = new Messages();
            foreach (Seagull.BarTender.Print.Message message in results)
                messages.Add(message.Text);
            return response;
        }
    }

    /// <summary>
    /// The texts of the messages a script gave.
    /// </summary>
    public class Messages : Collection<string>
    {
    }

    public enum BtSaveOptions
    {
        btDoNotSaveChanges
    }

    public enum BtXMLSourceType
    {
        btxmlsrc_Variable
    }
}
