using System.Collections;

namespace Seagull.Security
{
    /// <summary>
    /// What SecurityManager asks of the security service, over TCP remoting.
    /// </summary>
    public interface ISecurityService
    {
        bool HasPermission(string user, SecurityPermission permission);
        // Login override: another user's name and password, accepted when that user holds the permission.
        bool Login(string user, string password, SecurityPermission permission);
        // Name to value ("true"/"false"): AllowLoginOverride, EncryptLabelFormats.
        IDictionary GetOptions();
        // The first key is the active one.
        EncryptionKey[] GetFormatEncryptionKeys();
    }
}
