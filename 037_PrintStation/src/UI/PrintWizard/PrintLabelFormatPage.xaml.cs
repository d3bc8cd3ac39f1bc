/*
 * Wizard page where the user picks a printer and copy counts before printing. Its properties pass
 * through to the printer and quantity panels, and setting a copy count to zero hides that field.
 * The quantity panel collapses when both fields are hidden. Print checks both counts and moves the
 * wizard on only if both are valid.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using PrintStation.Support;

namespace PrintStation.UI.PrintWizard
{
  public partial class PrintLabelFormatPage : PrintWizardPageItem
  {
    /// <summary>
    /// Raised each time the page's Loaded event fires, so a handler can fill the page just before
    /// it is shown.
    /// </summary>
    public event EventHandler Initialize;

    public PrintLabelFormatPage()
    {
      InitializeComponent();
      _buttonPrint.Content = Localize.GetString("Control_Print");
      _buttonCancel.Content = Localize.GetString("Control_Cancel");
    }

    public string PrinterName
    {
      set { _printerPanel.PrinterName = value; }
      get { return _printerPanel.PrinterName; }
    }

    public bool IsPrinterSelectionEnabled
    {
      set { _printerPanel.EnablePrinterSelect = value; }
      get { return _printerPanel.EnablePrinterSelect; }
    }

    public int IdenticalCopies
    {
      // Zero hides the identical-copies field; any other value, even a negative one, shows it.
      set { _quantityPanel.IdenticalCopies = value; if (value == 0) HideIdenticalCopies = true; else HideIdenticalCopies = false; }
      get { return _quantityPanel.IdenticalCopies; }
    }

    /// <summary>
    /// The setter re-runs the layout check so that the panel and row heights follow each change.
    /// </summary>
    public bool HideIdenticalCopies
    {
      set { _quantityPanel.HideIdenticalCopies = value; HideOrShowQuantityPanel(); }
      get { return _quantityPanel.HideIdenticalCopies; }
    }

    public int SerializedCopies
    {
      set { _quantityPanel.SerializedCopies = value; if (value == 0) HideSerializedCopies = true; else HideSerializedCopies = false; }
      get { return _quantityPanel.SerializedCopies; }
    }

    public bool HideSerializedCopies
    {
      set { _quantityPanel.HideSerializedCopies = value; HideOrShowQuantityPanel(); }
      get { return _quantityPanel.HideSerializedCopies; }
    }

    /// <summary>
    /// The rows trade star sizing. With both fields hidden the print row takes the spare height;
    /// for example, IdenticalCopies 0 and SerializedCopies 5 leaves the quantity panel visible, and
    /// that row takes the spare height instead.
    /// </summary>
    public void HideOrShowQuantityPanel()
    {
      if (HideSerializedCopies && HideIdenticalCopies)
      {
        _quantityPanel.Visibility = Visibility.Collapsed;
        _printPanelRow.Height = new GridLength(1, GridUnitType.Star);
        _quantityPanelRow.Height = GridLength.Auto;
      }
      else
      {
        _quantityPanel.Visibility = Visibility.Visible;
        _printPanelRow.Height = GridLength.Auto;
        _quantityPanelRow.Height = new GridLength(1, GridUnitType.Star);
      }
    }

    public object PreviewImageDataContext
    {
      set { _labelFormatPreviewPanel.DataContext = value; }
    }

    #region Event Handlers

    private void Print_Click(object sender, RoutedEventArgs e)
    {
      bool hasError = false;
      // Both checks always run. When both counts are invalid, the serialized field is focused last
      // and keeps the focus.
      if (!_quantityPanel.IsIdenticalCopiesValid())
      {
        _quantityPanel.FocusIdenticalCopies();
        hasError = true;
      }
      if (!_quantityPanel.IsSerializedCopiesValid())
      {
        _quantityPanel.FocusSerializedCopies();
        hasError = true;
      }
      if (hasError)  // see if we need to prompt for an error
      {
        string message = Localize.GetString("Message_InvalidCopiesNumber");
        string caption = Localize.GetString("Control_MainWindowTitle");
        MessageBox.Show(Application.Current.MainWindow, message, caption);
        return;
      }
      // Reached only when both counts are valid.
      IPrintWizard.NextPage();
    }

    private void Cancel_Click(object sender, RoutedEventArgs e)
    {
      IPrintWizard.Cancel();
    }

    private void PrintLabelFormatPage_Loaded(object sender, RoutedEventArgs e)
    {
      if (Initialize != null)
        Initialize(this, new EventArgs());
    }

    #endregion
  }
}
