using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Threading;
using System.Runtime.InteropServices;
using Seagull.BarTender.Print;
using PrintStation.Support;

namespace PrintStation.UI.MessageResponse
{
  /// <summary>
  /// Interaction logic for MessagesWindow.xaml
  /// </summary>
  public partial class MessagesWindow : Window
  {
    private AppData _appData;
    private const int MaxStartupHeight = 480;

    /// <summary>
    /// constructor
    /// </summary>
    /// <param name="title"></param>
    /// <param name="messages"></param>
    public MessagesWindow(string title, Messages messages, AppData appData)
    {
      InitializeComponent();
      Title = Localize.GetString("Control_MainWindowTitle");
      _buttonCopy.ToolTip = Localize.GetString("ToolTip_CopyToClipboard");
      _buttonOk.Content = Localize.GetString("Control_OK");
      _labelTitle.Text = title;
      // Width is restored from the previous session; height comes from content via SizeToContent.
      Width = appData.LastMessageWindowWidth;
      _appData = appData;
      // Only messages at or above the stored severity level are shown.
      _messagesPanel.SetMessages(messages, appData.MessageSeverityLevel );
    }

    public bool HasMessages
    {
      get { return _messagesPanel.HasMessages; }
    }
    #region Event Handlers

    /// <summary>
    /// ButtonOK_Click
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ButtonOK_Click(object sender, RoutedEventArgs e)
    {
      // save width before closing window
      _appData.LastMessageWindowWidth = ActualWidth;
      Close();
    }

    /// <summary>
    /// ButtonCopy_Click
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    void ButtonCopy_Click(object sender, RoutedEventArgs e)
    {
      _messagesPanel.CopyMessagesToClipboard();
    }

    /// <summary>
    /// Window_Loaded
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Window_Loaded(object sender, RoutedEventArgs e)
    {
      // if the messages are long, the window will overflow the screen
      if (ActualHeight > MaxStartupHeight)
      {
        // SizeToContent must be turned off first or the fixed Height would be overridden by
        // content sizing.
        SizeToContent = SizeToContent.Manual;
        Height = MaxStartupHeight;
        // Recenters over the owner because the height changed after placement; Owner must be set
        // before showing.
        Left = Owner.Left + (Owner.ActualWidth - ActualWidth) / 2;
        Top = Owner.Top + (Owner.ActualHeight - Height) / 2;
      }

      // Hide the minimize and maximize buttons
      IntPtr hwnd = new WindowInteropHelper(this).Handle;
      // The style is read and written back with only the two box bits cleared, keeping all other
      // style flags.
      long value = MessagesWindow.GetWindowLong(hwnd, GWL_STYLE);
      MessagesWindow.SetWindowLong(hwnd, GWL_STYLE, (int)(value & ~WS_MAXIMIZEBOX & ~WS_MINIMIZEBOX));
    }

    #endregion

    #region MinimizeMaximizeStyle

    /// <summary>
    /// Win32 index for the window style word.
    /// </summary>
    private const int GWL_STYLE = -16;
    private const int WS_MAXIMIZEBOX = 0x10000;
    private const int WS_MINIMIZEBOX = 0x20000;

    [DllImport("user32.dll")]
    internal static extern int SetWindowLong(IntPtr hwnd, int index, int value);

    [DllImport("user32.dll")]
    internal static extern int GetWindowLong(IntPtr hwnd, int index);

    #endregion
  }
}
