using System;
using System.Collections.Generic;


namespace Maestro.Library.Scripting.Interpreter
{
    /// <summary>
    /// One script command: a name, its attributes, data and any output from running it.
    /// </summary>
    public class Command
    {
        public sealed class AttributeDictionary : System.Collections.Generic.Dictionary<string, string>
        {
            public AttributeDictionary()
            {
            }
        }
        /// <summary>
        /// Keeps both binary and text data in one string; binary data is stored as Base64.
        /// </summary>
        public sealed class CommandData
        {
            private string _text;

            public CommandData()
            {
                _text = "";
            }
            // For binary commands (OPSM) this is the binary data passed to the printer.
            public byte[] Binary
            {
                // Throws FormatException if the data was set as text that is not valid Base64.
                get { return Convert.FromBase64String(_text); }
                set { _text = Convert.ToBase64String(value); }
            }
            // For non-binary commands this is the actual data passed through the printer.
            public string Text
            {
                get { return _text; }
                set { _text = value; }
            }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        public AttributeDictionary Attributes
        {
            get { return _attributes; }
        }
        public CommandData Data
        {
            get { return _data; }
        }
        /// <summary>
        /// The output, if any, from the execution of the command.
        /// </summary>
        public string Output
        {
            // Never returns null, so callers can concatenate or compare without checking.
            get { if (_output != null) return _output; return ""; }
            set { _output = value; }
        }

        #region Privates

        private string _name;
        private AttributeDictionary _attributes;
        private CommandData _data;
        private string _output;

        public Command()
        {
            _attributes = new AttributeDictionary();
            _data = new CommandData();
        }

        #endregion
    }
}
