/*
 * Lets the user choose a printer and shows that printer's port. Its dependency properties bind the
 * markup to this control. The port text is looked up in the application-wide PrinterNameList,
 * which is refreshed when the panel is built and queried again each time the selection changes.
 */
using System.Windows;
using System.Windows.Controls;
using PrintStation.Support;

namespace PrintStation.UI.PrintWizard
{
  public partial class PrinterPanel : UserControl
  {
    public static readonly DependencyProperty PrinterNameProperty = DependencyProperty.Register(
       "PrinterName", typeof(string),
        typeof(PrinterPanel), new FrameworkPropertyMetadata(""));

    public static readonly DependencyProperty EnablePrinterSelectProperty = DependencyProperty.Register(
      "EnablePrinterSelect", typeof(bool),
       typeof(PrinterPanel), new FrameworkPropertyMetadata(true));


    /// <summary>
    /// The property is registered as "PortName", while the CLR wrapper below is named Port.
    /// </summary>
    public static readonly DependencyProperty PortProperty = DependencyProperty.Register(
      "PortName", typeof(string),
       typeof(PrinterPanel), new FrameworkPropertyMetadata(""));

    public PrinterPanel()
    {
      InitializeComponent();
      _PrintStationerPort.Content = Localize.GetString("Control_Port");
      // Makes the control itself the binding source for the markup inside the panel.
      _printerPanel.DataContext = this;
      ((PrinterNameList)Application.Current.Resources["PrinterNameListResource"]).Refresh();
      // Fills the port text for the printer that is already selected, because no selection change
      // may occur after construction.
      UpdatePrinterPort();
    }

    public string PrinterName
    {
      set
      {
        try
        {
          // If setting the value throws, the exception is ignored and the previous name stays.
          SetValue(PrinterNameProperty, value);
        }
        catch
        {
          //  do nothing
        }
      }
      get { return (string)GetValue(PrinterNameProperty); }
    }

    public string Port
    {
      private set { SetValue(PortProperty, value); }
      get { return (string)GetValue(PortProperty); }
    }

    public bool EnablePrinterSelect
    {
      set { SetValue(EnablePrinterSelectProperty, value); }
      get { return (bool)GetValue(EnablePrinterSelectProperty); }
    }

    private void UpdatePrinterPort()
    {
      // Skips the update while the port text element is not yet assigned.
      if (_textPrinterPort != null)
      {
        PrinterNameList printerNameList = _listPrinter.ItemsSource as PrinterNameList;
        // For a name that is not in the list, GetPort returns an empty string, so the port text is
        // cleared.
        if (printerNameList != null)
          _textPrinterPort.Text = printerNameList.GetPort(PrinterName);
      }
    }

    private void ListPrinter_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      UpdatePrinterPort();
    }

    private void PrinterPanel_Loaded(object sender, RoutedEventArgs e)
    {
      _listPrinter.Focus();
    }
  }
}
