using Seagull.BarTender.Print;

namespace Seagull.Security.Encryptor
{
    /// <summary>
    /// One label file's change, run by EncryptionManager on one of its engines.
    /// </summary>
    internal abstract class EncryptionTask
    {
        protected string _filename;
        protected int _encryption;
        protected bool _success;
        private Engine _engine;

        protected EncryptionTask()
        {
        }

        public string FileName
        {
            get { return _filename; }
        }

        public int Encryption
        {
            get { return _encryption; }
        }

        public bool Success
        {
            get { return _success; }
        }

        protected Engine Engine
        {
            get { return _engine; }
        }

        internal bool Run(Engine engine)
        {
            _engine = engine;
            return OnRun();
        }

        protected abstract bool OnRun();
    }
}
