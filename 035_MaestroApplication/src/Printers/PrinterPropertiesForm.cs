using System;
using Maestro.Application.Controls;
using Maestro.Application.Properties;

namespace Maestro.Application.Printers
{
    /// <summary>
    /// The properties of the selected printers (copies of their Printers, PrinterStatus and
    /// PrinterCapabilities rows).
    /// </summary>
    public class PrinterPropertiesForm : PropertyListForm
    {
        public PrinterPropertiesForm() : base(Resources.multiple)
        {
            Text = Resources.printerProperties;
        }

        public NetworkDataSet Printers
        {
            set
            {
                ClearProperties();
                AddProperty(Resources._Name, Values(value.Printers, "PrinterName"));
                AddProperty(Resources._Computer, Values(value.Printers, "ComputerName"));
                AddProperty(Resources._Status, Values(value.PrinterStatus, "Status"));
                AddProperty(Resources._Jobs, Values(value.PrinterStatus, "JobCount"));
                AddProperty(Resources._Location, Values(value.Printers, "Location"));
                AddProperty(Resources._Comment, Values(value.PrinterStatus, "Comment"));
                AddProperty(Resources._Port, Values(value.Printers, "PortName"));
                AddProperty(Resources._ShareName, Values(value.Printers, "ShareName"));
                AddProperty(Resources._Model, Values(value.Printers, "ModelName"));
                AddProperty(Resources._DriverVersion, Values(value.Printers, "DriverVersion"));
            }
        }
    }
}
