/*
 * Wizard page that shows progress while printing runs elsewhere. When the page loads it raises
 * StartPrinting, and the subscriber does the printing work. That subscriber pushes status text and
 * a preview data context through the setter-only properties, then sets PrintingIsDone to true.
 * That stops the progress panel and moves the wizard on via the inherited NextPage. The cancel
 * button raises CancelPrinting for the subscriber to handle.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Seagull.BarTender.Print;
using System.Windows.Threading;
using PrintStation.Support;


namespace PrintStation.UI.PrintWizard
{
  public partial class PrintingPage : PrintWizardPageItem
  {
    #region Public Events

    public event EventHandler StartPrinting; 
    public event EventHandler CancelPrinting;
    
    #endregion

    #region Public Constructors

    public PrintingPage()
      : base()
    {
      InitializeComponent();
      _buttonCancel.Content = Localize.GetString("Control_Cancel");
    }

    #endregion

    #region Public Properties

    public string StatusMessage
    {
      set { _printingPanel.StatusMessage = value; }
    }

    public bool PrintingIsDone
    {
      set
      {
        // Setting false does nothing, so completion can only be signalled once the work is
        // finished.
        if (value)
        {
          if (_printingPanel != null) _printingPanel.Stop();
          NextPage();
        }
      }
    }

    public object PreviewImageDataContext
    {
      set { _labelFormatPreviewPanel.DataContext = value; }
    }

    #endregion

    #region Private Event Handlers

    /// <summary>
    /// Printing starts each time Loaded fires, so subscribers must attach to StartPrinting before
    /// the page is shown.
    /// </summary>
    private void PrintingPage_Loaded(object sender, RoutedEventArgs e)
    {
      DoStartPrinting();
    }

    private void ButtonCancel_Click(object sender, RoutedEventArgs e)
    {
      FireCancelPrinting();
    }

    #endregion

    #region Private Methods

    private void DoStartPrinting()
    {
      FireStartPrinting();
    }

    #endregion
    #region Private Event Dispatchers

    protected void FireStartPrinting()
    {
      if (StartPrinting != null) StartPrinting(this, new EventArgs());
    }

    protected void FireCancelPrinting()
    {
      if (CancelPrinting != null) 
      {
        // The wait cursor covers the synchronous cancel handler, and the finally block restores
        // the arrow even if that handler throws.
        try
        {
          this.Cursor = Cursors.Wait;
          CancelPrinting(this, new EventArgs());
        }
        finally
        {
          this.Cursor = Cursors.Arrow;
        }
      }
    }
   
    #endregion
  }
}
