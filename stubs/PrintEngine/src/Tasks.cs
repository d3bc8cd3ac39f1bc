// Stands in for the print engine SDK's print server tasks: each reports a missing label format as
// an error message.
using System.Drawing;
using System.IO;
using Seagull.BarTender.Print;

namespace Seagull.BarTender.PrintServer.Tasks
{
    public abstract class Task
    {
        internal Task()
        {
            Messages = new Messages();
        }

        public Messages Messages { get; private set; }

        internal abstract void Run(Engine engine);

        internal void AddError(string text)
        {
            Script.AddMessage(null, Messages, MessageSeverity.Error, Script.IdFileNotFound, text);
        }
    }

    public class XMLScriptTask : Task
    {
        private readonly string _script;
        private string _response;

        public XMLScriptTask(string script, XMLSourceType sourceType)
        {
            _script = script;
        }

        internal override void Run(Engine engine)
        {
            _response = Script.Run(_script, Messages);
        }

        public string XMLResponse()
        {
            return _response;
        }
    }

    public class GetLabelFormatTask : Task
    {
        private readonly string _fileName;

        public GetLabelFormatTask(string fileName)
        {
            _fileName = fileName;
        }

        internal override void Run(Engine engine)
        {
            try
            {
                engine.Documents.Open(_fileName);
            }
            catch (FileNotFoundException e)
            {
                AddError(e.Message);
            }
        }
    }

    public class ExportPrintPreviewToFileTask : Task
    {
        private readonly string _folder;
        private readonly string _fileNameTemplate;

        public ExportPrintPreviewToFileTask(string fileName, string folder, string fileNameTemplate)
        {
            LabelFormat = new LabelFormat(fileName);
            _folder = folder;
            _fileNameTemplate = fileNameTemplate;
            Resolution = new Resolution(96);
        }

        public LabelFormat LabelFormat { get; private set; }

        public bool IncludeBorder { get; set; }

        public bool IncludeMargins { get; set; }

        public Color BackgroundColor { get; set; }

        public Resolution Resolution { get; set; }

        internal override void Run(Engine engine)
        {
            string format = LabelFormat.FileName;
            if (!File.Exists(format))
            {
                AddError("Label format not found: " + format);
                return;
            }

            string file = Script.ExportFileName(format, _folder, _fileNameTemplate);
            using (Bitmap image = BlankImage.Create(Resolution.Dpi))
                image.Save(file, System.Drawing.Imaging.ImageFormat.Png);
            Record.Write(format, "Exported preview " + file);
        }
    }
}
