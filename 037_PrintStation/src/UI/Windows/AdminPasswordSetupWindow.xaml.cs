using System.Configuration;
using System.Windows;
using PrintStation.Support;

namespace PrintStation.UI.Windows
{
  /// <summary>
  /// Sets the administrator password: the old one (when there is one) must match and the new one be
  /// typed twice; an empty new password removes it. Saved at once.
  /// </summary>
  public partial class AdminPasswordSetupWindow : Window
  {
    private AppData _appData;

    public AdminPasswordSetupWindow(AppData appData)
    {
      InitializeComponent();
      _appData = appData;
      Title = Localize.GetString("Control_PasswordSetupTitle");
      _labelOldPassword.Content = Localize.GetString("Control_OldPassword");
      _labelNewPassword.Content = Localize.GetString("Control_NewPassword");
      _labelConfirmPassword.Content = Localize.GetString("Control_ConfirmNewPassword");
      _buttonOK.Content = Localize.GetString("Control_OK");
      _buttonCancel.Content = Localize.GetString("Control_Cancel");
      _oldPassword.IsEnabled = !string.IsNullOrEmpty(_appData.AdminPassword);
    }

    private void ButtonOK_Click(object sender, RoutedEventArgs e)
    {
      if (_oldPassword.Password != _appData.AdminPassword)
      {
        MessageBox.Show(this, Localize.GetString("Message_OldPasswordIncorrect"), Title);
        _oldPassword.Focus();
        return;
      }
      if (_newPassword.Password != _confirmPassword.Password)
      {
        MessageBox.Show(this, Localize.GetString("Message_PasswordsDontMatch"), Title);
        _newPassword.Focus();
        return;
      }
      _appData.AdminPassword = _newPassword.Password;
      try
      {
        _appData.Save();
      }
      catch (ConfigurationErrorsException ex)
      {
        MessageBox.Show(this, ex.Message, Title);
        return;
      }
      DialogResult = true;
    }
  }
}
