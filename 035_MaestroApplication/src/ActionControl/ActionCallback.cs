namespace Maestro.Application.ActionControl
{
    /// <summary>
    /// This callback method can be implemented as a delegate. Note that methods that
    /// update controls from other threads are best implemented as delegates:
    /// http://www.ondotnet.com/pub/a/dotnet/2002/01/09/ui_threading.html?page=2
    /// </summary>
    internal delegate void ActionCallback(string computerName, object contextInfo);
} // namespace
