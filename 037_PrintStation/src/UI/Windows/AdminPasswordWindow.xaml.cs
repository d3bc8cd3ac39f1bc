using System.Windows;
using PrintStation.Support;

namespace PrintStation.UI.Windows
{
  /// <summary>
  /// Asks for the administrator password: true when it matches, false on cancel or close.
  /// </summary>
  public partial class AdminPasswordWindow : Window
  {
    private string _adminPassword;

    public AdminPasswordWindow(string adminPassword)
    {
      InitializeComponent();
      _adminPassword = adminPassword;
      Title = Localize.GetString("Control_AdminPasswordTitle");
      _textDescription.Text = Localize.GetString("Control_AdminPasswordDescription");
      _labelPassword.Content = Localize.GetString("Control_EnterAdminPassword");
      _buttonOK.Content = Localize.GetString("Control_OK");
      _buttonCancel.Content = Localize.GetString("Control_Cancel");
      _password.Focus();
    }

    private void ButtonOK_Click(object sender, RoutedEventArgs e)
    {
      if (_password.Password == _adminPassword)
      {
        DialogResult = true;
        return;
      }
      MessageBox.Show(this, Localize.GetString("Message_IncorrectPassword"), Title);
      _password.Clear();
      _password.Focus();
    }
  }
}
