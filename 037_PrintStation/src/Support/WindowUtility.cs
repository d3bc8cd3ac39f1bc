using System.Windows;

namespace PrintStation.Support
{
  class WindowUtility
  {
    /// <summary>
    /// Moves the window back inside the virtual screen where it lies partly outside it.
    /// </summary>
    public static void KeepWindowOnScreen(Window window)
    {
      double right = SystemParameters.VirtualScreenLeft + SystemParameters.VirtualScreenWidth;
      double bottom = SystemParameters.VirtualScreenTop + SystemParameters.VirtualScreenHeight;
      if (window.Left + window.ActualWidth > right)
        window.Left = right - window.ActualWidth;
      if (window.Top + window.ActualHeight > bottom)
        window.Top = bottom - window.ActualHeight;
      if (window.Left < SystemParameters.VirtualScreenLeft)
        window.Left = SystemParameters.VirtualScreenLeft;
      if (window.Top < SystemParameters.VirtualScreenTop)
        window.Top = SystemParameters.VirtualScreenTop;
    }
  }
}
