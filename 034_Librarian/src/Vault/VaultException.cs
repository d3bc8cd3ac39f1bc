using System;

namespace Seagull.Librarian
{
    public class VaultException : Exception
    {
        public enum Code
        {
            NotFound,
            AlreadyExists,
            IsDeleted,
            Locked,
            InvalidPath,
            StoreUnavailable
        }

        public VaultException(Code code, string message)
            : base(message)
        {
            ExceptionCode = code;
        }

        public VaultException(Code code, string message, Exception innerException)
            : base(message, innerException)
        {
            ExceptionCode = code;
        }

        public Code ExceptionCode { get; private set; }
    }
}
