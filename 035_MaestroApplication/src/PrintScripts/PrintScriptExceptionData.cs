using Maestro.Library;

namespace Maestro.Application
{
    /// <summary>
    /// One exception XML of a failed print script, read by "Element" or "Element.Attribute"
    /// (Category, Printer.Name, Job.ID).
    /// </summary>
    public class PrintScriptExceptionData
    {
        private ContextDataParser _parser;

        public PrintScriptExceptionData(string exceptionXml)
        {
            _parser = new ContextDataParser(exceptionXml);
        }

        public string GetProperty(string name)
        {
            return _parser.GetData(name);
        }
    }
}
