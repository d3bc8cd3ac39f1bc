using System.Windows;
using System.Windows.Controls;
using PrintStation.Support;

namespace PrintStation.UI.PrintWizard
{
  /// <summary>
  /// The identical and serialized copy counts; a hidden or unreadable count reads as 0.
  /// </summary>
  public partial class QuantityPanel : UserControl
  {
    private const int MaxCopies = 999999;

    public QuantityPanel()
    {
      InitializeComponent();
      _labelIdenticalCopies.Content = Localize.GetString("Control_IdenticalCopies");
      _labelSerializedCopies.Content = Localize.GetString("Control_SerializedCopies");
    }

    public int IdenticalCopies
    {
      get { return HideIdenticalCopies ? 0 : Parse(_textIdenticalCopies.Text); }
      set { _textIdenticalCopies.Text = value.ToString(); }
    }

    public int SerializedCopies
    {
      get { return HideSerializedCopies ? 0 : Parse(_textSerializedCopies.Text); }
      set { _textSerializedCopies.Text = value.ToString(); }
    }

    public bool HideIdenticalCopies
    {
      get { return _textIdenticalCopies.Visibility != Visibility.Visible; }
      set { _labelIdenticalCopies.Visibility = _textIdenticalCopies.Visibility = value ? Visibility.Collapsed : Visibility.Visible; }
    }

    public bool HideSerializedCopies
    {
      get { return _textSerializedCopies.Visibility != Visibility.Visible; }
      set { _labelSerializedCopies.Visibility = _textSerializedCopies.Visibility = value ? Visibility.Collapsed : Visibility.Visible; }
    }

    public bool IsIdenticalCopiesValid()
    {
      return HideIdenticalCopies || Parse(_textIdenticalCopies.Text) > 0;
    }

    public bool IsSerializedCopiesValid()
    {
      return HideSerializedCopies || Parse(_textSerializedCopies.Text) > 0;
    }

    public void FocusIdenticalCopies()
    {
      _textIdenticalCopies.Focus();
      _textIdenticalCopies.SelectAll();
    }

    public void FocusSerializedCopies()
    {
      _textSerializedCopies.Focus();
      _textSerializedCopies.SelectAll();
    }

    // A whole number from 1 to MaxCopies, else 0.
    private static int Parse(string text)
    {
      int copies;
      if (int.TryParse(text, out copies) && copies > 0 && copies <= MaxCopies)
        return copies;
      return 0;
    }
  }
}
