/*
 * Opens one label file in the engine inherited from EncryptionTask, sets its encryption value and
 * saves it on close. _success is set true only after that save, because any exception skips
 * straight to the return.
 */
using Seagull.BarTender.Print;

namespace Seagull.Security.Encryptor
{
    internal class SetEncryptionTask : EncryptionTask
    {
        public SetEncryptionTask(string filename, int encryption)
            : base()
        {
            _filename = filename;
            _encryption = encryption;
        }

        protected override bool OnRun()
        {
            try
            {
                LabelFormatDocument format = base.Engine.Documents.Open(_filename);
                format.Encryption = _encryption;
                format.Close(SaveOptions.SaveChanges);
                _success = true;
            }
            catch
            {
            }

            return _success;
        }
    }
}
