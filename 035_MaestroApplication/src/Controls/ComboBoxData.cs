namespace Maestro.Application.Controls
{
  /// <summary>
  /// Class is used to populated data into a combobox.
  /// 1. set comboBox.DataSource = collection (could be arraylist...)
  /// 2. set comboBox.DisplayMember to ComboBoxData.DisplayMember
  /// 3. set comboBox.ValueMember ComboBoxData.ValueMember
  /// </summary>
  public class ComboBoxData
  {
    protected string _displayMember;
    protected string _valueMember;

    /// <summary>
    /// Both values are stored as given, with no null check; a bound combo box reads them through
    /// the DisplayMember and ValueMember properties.
    /// </summary>
    public ComboBoxData( string displayMember, string valueMember )
    {
      _displayMember = displayMember;
      _valueMember = valueMember;
    }

    public string DisplayMember
    {
      get { return _displayMember; }
      set { _displayMember = value; }
    }

    public string ValueMember
    {
      get { return _valueMember; }
      set { _valueMember = value; }
    }
  }
}
