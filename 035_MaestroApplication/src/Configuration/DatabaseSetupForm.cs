/*
 * Shows a dialog that collects a SQL Server name, database name, login and password, and checks
 * them against the server before accepting. The caller sets the four properties before showing the
 * form, and reads them back after it closes. On load, each combo box is filled from a per-user
 * registry list of recent entries, with the property values merged in and selected. On OK, the
 * entered values overwrite the backing fields and the connection is tested through
 * SqlDatabaseSetup, which may lead to creating or upgrading the database. On every accepted path
 * the recent-entry lists are written back to the registry.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;


using System.Data.Sql;
using System.Data.SqlClient;
using Microsoft.Win32;

namespace Maestro.Application.Configuration
{
  /// <summary>
  /// Handles the management of database configurations
  /// </summary>
  public class DatabaseSetupForm : System.Windows.Forms.Form
  {
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Button buttonOK;
    private System.Windows.Forms.Button buttonCancel;
    private System.Windows.Forms.Label labelServerName;
    private System.Windows.Forms.Label labelLogin;
    private System.Windows.Forms.Label labelPassword;
    private System.Windows.Forms.ComboBox comboBoxServerName;
    private System.Windows.Forms.ComboBox comboBoxLogin;
    private System.Windows.Forms.TextBox textBoxPassword;
    private System.Windows.Forms.Label labelDatabaseName;
    private System.Windows.Forms.ComboBox comboBoxDatabaseName;
    private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    private Button buttonHelp;
    private TextBox textBoxDatabaseType;
    private Label labelDatabaseType;
    private string _server;
    private string _password;
    private string _userID;
    private string _database;

    /// <summary>
    /// Disposes the designer's component container before the base form releases its own resources.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing && components != null )
        components.Dispose();

      base.Dispose( disposing );
    }

    /// <summary>
    /// Lays the controls out in a two-column grid: row 0 is the read-only database type, rows 1 to
    /// 4 are database, server, login and password, and row 5 is the button strip spanning both
    /// columns. All three combo boxes share one Leave handler that rechecks whether OK may be
    /// enabled.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DatabaseSetupForm));
      this.buttonOK = new System.Windows.Forms.Button();
      this.buttonCancel = new System.Windows.Forms.Button();
      this.labelServerName = new System.Windows.Forms.Label();
      this.labelLogin = new System.Windows.Forms.Label();
      this.labelPassword = new System.Windows.Forms.Label();
      this.comboBoxServerName = new System.Windows.Forms.ComboBox();
      this.comboBoxLogin = new System.Windows.Forms.ComboBox();
      this.textBoxPassword = new System.Windows.Forms.TextBox();
      this.labelDatabaseName = new System.Windows.Forms.Label();
      this.comboBoxDatabaseName = new System.Windows.Forms.ComboBox();
      this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
      this.buttonHelp = new System.Windows.Forms.Button();
      this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
      this.textBoxDatabaseType = new System.Windows.Forms.TextBox();
      this.labelDatabaseType = new System.Windows.Forms.Label();
      this.flowLayoutPanel1.SuspendLayout();
      this.tableLayoutPanel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // buttonOK
      // 
      resources.ApplyResources(this.buttonOK, "buttonOK");
      this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.buttonOK.Name = "buttonOK";
      this.buttonOK.UseVisualStyleBackColor = true;
      this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
      // 
      // buttonCancel
      // 
      resources.ApplyResources(this.buttonCancel, "buttonCancel");
      this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.buttonCancel.Name = "buttonCancel";
      this.buttonCancel.UseVisualStyleBackColor = true;
      // 
      // labelServerName
      // 
      resources.ApplyResources(this.labelServerName, "labelServerName");
      this.labelServerName.Name = "labelServerName";
      // 
      // labelLogin
      // 
      resources.ApplyResources(this.labelLogin, "labelLogin");
      this.labelLogin.Name = "labelLogin";
      // 
      // labelPassword
      // 
      resources.ApplyResources(this.labelPassword, "labelPassword");
      this.labelPassword.Name = "labelPassword";
      // 
      // comboBoxServerName
      // 
      resources.ApplyResources(this.comboBoxServerName, "comboBoxServerName");
      this.comboBoxServerName.FormattingEnabled = true;
      this.comboBoxServerName.Name = "comboBoxServerName";
      this.comboBoxServerName.Leave += new System.EventHandler(this.comboBox_Leave);
      // 
      // comboBoxLogin
      // 
      resources.ApplyResources(this.comboBoxLogin, "comboBoxLogin");
      this.comboBoxLogin.FormattingEnabled = true;
      this.comboBoxLogin.Name = "comboBoxLogin";
      this.comboBoxLogin.Leave += new System.EventHandler(this.comboBox_Leave);
      // 
      // textBoxPassword
      // 
      resources.ApplyResources(this.textBoxPassword, "textBoxPassword");
      this.textBoxPassword.Name = "textBoxPassword";
      this.textBoxPassword.UseSystemPasswordChar = true;
      // 
      // labelDatabaseName
      // 
      resources.ApplyResources(this.labelDatabaseName, "labelDatabaseName");
      this.labelDatabaseName.Name = "labelDatabaseName";
      // 
      // comboBoxDatabaseName
      // 
      resources.ApplyResources(this.comboBoxDatabaseName, "comboBoxDatabaseName");
      this.comboBoxDatabaseName.FormattingEnabled = true;
      this.comboBoxDatabaseName.Name = "comboBoxDatabaseName";
      this.comboBoxDatabaseName.Leave += new System.EventHandler(this.comboBox_Leave);
      // 
      // flowLayoutPanel1
      // 
      resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
      this.tableLayoutPanel1.SetColumnSpan(this.flowLayoutPanel1, 2);
      this.flowLayoutPanel1.Controls.Add(this.buttonHelp);
      this.flowLayoutPanel1.Controls.Add(this.buttonCancel);
      this.flowLayoutPanel1.Controls.Add(this.buttonOK);
      this.flowLayoutPanel1.Name = "flowLayoutPanel1";
      // 
      // buttonHelp
      // 
      resources.ApplyResources(this.buttonHelp, "buttonHelp");
      this.buttonHelp.Name = "buttonHelp";
      this.buttonHelp.UseVisualStyleBackColor = true;
      this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
      // 
      // tableLayoutPanel1
      // 
      resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
      this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 5);
      this.tableLayoutPanel1.Controls.Add(this.labelDatabaseName, 0, 1);
      this.tableLayoutPanel1.Controls.Add(this.comboBoxDatabaseName, 1, 1);
      this.tableLayoutPanel1.Controls.Add(this.labelPassword, 0, 4);
      this.tableLayoutPanel1.Controls.Add(this.labelLogin, 0, 3);
      this.tableLayoutPanel1.Controls.Add(this.labelServerName, 0, 2);
      this.tableLayoutPanel1.Controls.Add(this.comboBoxServerName, 1, 2);
      this.tableLayoutPanel1.Controls.Add(this.comboBoxLogin, 1, 3);
      this.tableLayoutPanel1.Controls.Add(this.textBoxPassword, 1, 4);
      this.tableLayoutPanel1.Controls.Add(this.textBoxDatabaseType, 1, 0);
      this.tableLayoutPanel1.Controls.Add(this.labelDatabaseType, 0, 0);
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      // 
      // textBoxDatabaseType
      // 
      resources.ApplyResources(this.textBoxDatabaseType, "textBoxDatabaseType");
      this.textBoxDatabaseType.Name = "textBoxDatabaseType";
      this.textBoxDatabaseType.ReadOnly = true;
      // 
      // labelDatabaseType
      // 
      resources.ApplyResources(this.labelDatabaseType, "labelDatabaseType");
      this.labelDatabaseType.Name = "labelDatabaseType";
      // 
      // DatabaseSetupForm
      // 
      this.AcceptButton = this.buttonOK;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.buttonCancel;
      this.Controls.Add(this.tableLayoutPanel1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Name = "DatabaseSetupForm";
      this.ShowInTaskbar = false;
      this.Click += new System.EventHandler(this.DatabaseSetupForm_Click);
      this.Load += new System.EventHandler(this.DatabaseSetup_Load);
      this.flowLayoutPanel1.ResumeLayout(false);
      this.tableLayoutPanel1.ResumeLayout(false);
      this.tableLayoutPanel1.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    /// <summary>
    /// Gets or sets the server name.
    /// </summary>
    public string Server
    {
      get { return _server; }
      set { _server = value; }
    }

    /// <summary>
    /// Gets or sets the password.
    /// </summary>
    public string Password
    {
      get { return _password; }
      set { _password = value; }
    }

    /// <summary>
    /// Gets or sets the user ID.
    /// </summary>
    public string UserID
    {
      get { return _userID; }
      set { _userID = value; }
    }

    /// <summary>
    /// Gets or sets the name of the database.
    /// </summary>
    public string Database
    {
      get { return _database; }
      set { _database = value; }
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="DatabaseSetupForm"/> class.
    /// </summary>
    public DatabaseSetupForm()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Runs the registry load first so that the property values can then be added to the lists
    /// without being wiped by the Items.Clear calls in LoadMRUList.
    /// </summary>
    private void DatabaseSetup_Load(object sender, System.EventArgs e)
    {
      LoadMRUList();

      // A property value missing from the recent list is put at the top so it is offered even when
      // the registry has never stored it.
      if( _database != null && _database.Length > 0 && !comboBoxDatabaseName.Items.Contains( _database ) )
      {
        comboBoxDatabaseName.Items.Insert( 0, _database );
      }

      if( _server != null && _server.Length > 0 && !comboBoxServerName.Items.Contains( _server ) )
      {
        comboBoxServerName.Items.Insert( 0, _server );
      }

      if( _userID != null && _userID.Length > 0 && !comboBoxLogin.Items.Contains( _userID ) )
      {
        comboBoxLogin.Items.Insert( 0, _userID );
      }

      comboBoxDatabaseName.Text = _database;
      comboBoxServerName.Text = _server;
      comboBoxLogin.Text = _userID;
      textBoxPassword.Text = _password;

      // Only the initial state is set here; afterwards the button is refreshed only when a combo
      // box loses focus.
      buttonOK.Enabled = OkValid();
    }

    /// <summary>
    /// The button already carries DialogResult.OK, so the form closes as OK unless a branch below
    /// changes it to Abort. The fields are overwritten before testing, so the properties hold the
    /// typed values even when the dialog ends in Abort.
    /// </summary>
    private void buttonOK_Click(object sender, System.EventArgs e)
    {
      // ok, grab the info off of the dialog

      DialogResult = DialogResult.OK;

      _database = comboBoxDatabaseName.Text;
      _server = comboBoxServerName.Text;
      _userID = comboBoxLogin.Text;
      _password = textBoxPassword.Text;

      bool mruGood = false;
      bool upgradeDatabase = false;
      bool createDatabase = false;
      // The database name stays out of the connection string and is passed to SqlDatabaseSetup
      // separately. As a result, creating the database and connecting to an existing one can use
      // the same server-level credentials.
      SqlConnectionStringBuilder connBuilder = new SqlConnectionStringBuilder();
      connBuilder.DataSource = _server;
      connBuilder.UserID = _userID;
      connBuilder.Password = _password;
      string connstring = connBuilder.ConnectionString;
      SqlDatabaseSetup databaseSetup = new SqlDatabaseSetup( connstring, _database );
      string schemaVersionOnServer;

      switch( databaseSetup.TestDatabaseConnection( out schemaVersionOnServer ) )
      {
        case SqlDatabaseSetupStatus.NoError:
          mruGood = true;
          break;
        case SqlDatabaseSetupStatus.DatabaseNotPresent:
          // The variable result is declared inside this case, but C# switch sections share one
          // scope, so the mismatch case below reuses it without declaring it again.
          DialogResult result = MessageBox.Show( string.Format( "The database '{0}' is not on the server '{1}'.  Would you like to create the database?", _database, _server ), "Database not present", MessageBoxButtons.YesNo, MessageBoxIcon.Warning );
          if( result == DialogResult.Yes )
          {
            createDatabase = true;
            mruGood = true;
          }
          else
          {
            DialogResult = DialogResult.Abort;
          }
          break;
        case SqlDatabaseSetupStatus.LoginFailed:
          MessageBox.Show( string.Format( "Could not log onto database server '{0}' using the provided credentials.", _server ), "Database server login failed", MessageBoxButtons.OK, MessageBoxIcon.Error );
          DialogResult = DialogResult.Abort;
          break;
        case SqlDatabaseSetupStatus.MissingSchemaInformation:
          MessageBox.Show( string.Format( "The database '{0}' on '{1}' is missing schema information.  {2}", _database, _server, "Please contact your database administrator." ), "Missing Database Schema Information", MessageBoxButtons.OK, MessageBoxIcon.Error );
          DialogResult = DialogResult.Abort;
          break;
        case SqlDatabaseSetupStatus.SchemaVersionMismatch:
          // Positive means the server's schema is older than the application's, and negative means
          // it is newer. A zero result matches neither branch, so mruGood stays false and the
          // dialog result stays OK.
          int comp = CompareSchemaVersions( schemaVersionOnServer );
          if( comp > 0 )
          {
            string message = string.Format( "{0}: {1}\n{2}: {3}\n\n{4}", "Application Schema Version", "0.2.1", "Server Schema Version", schemaVersionOnServer, string.Format( "The database schema on '{0}' is out of date.  Do you wish to upgrade the database?", _server ) );
            // Yes upgrades the schema and No keeps the older schema as is; both count as accepted,
            // while Cancel aborts.
            result = MessageBox.Show( message, "Database Schema Mismatch", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning );

            if( result == DialogResult.Yes )
            {
              upgradeDatabase = true;
              mruGood = true;
            }
            else if( result == DialogResult.No )
            {
              mruGood = true;
            }
            else
            {
              DialogResult = DialogResult.Abort;
            }
          }
          else if( comp < 0 )
          {
            string message = string.Format( "{0}: {1}\n{2}: {3}\n\n{4}", "Application Schema Version", "0.2.1", "Server Schema Version", schemaVersionOnServer, string.Format( "The database on '{0}' has a higher schema version!  Do you still wish to use it?", _server ) );
            result = MessageBox.Show( message, "Database Schema Mismatch", MessageBoxButtons.YesNo, MessageBoxIcon.Warning );
            if( result == DialogResult.Yes )
            {
              mruGood = true;
            }
            else
            {
              mruGood = false;
              DialogResult = DialogResult.Abort;
            }
          }
          break;
        case SqlDatabaseSetupStatus.InvalidServerConnection:
          MessageBox.Show( string.Format( "Could not connect to database server '{0}'.  {1}", _server, "Please contact your database administrator." ), "Could not connect to database server", MessageBoxButtons.OK, MessageBoxIcon.Error );
          DialogResult = DialogResult.Abort;
          break;
        default:
          MessageBox.Show( string.Format( "Could not connect to database server '{0}'.  {1}", _server, "Please contact your database administrator." ), "Could not connect to database server", MessageBoxButtons.OK, MessageBoxIcon.Error );
          DialogResult = DialogResult.Abort;
          break;
      }

      // Creating the database takes precedence, because the create and upgrade flags are never
      // both set by the switch. On failure the exception message is shown and the dialog aborts,
      // but mruGood is already true, so the entries are still saved.
      if( createDatabase )
      {
        try
        {
          databaseSetup.CreateDatabase();
        }
        catch( Exception eh )
        {
          MessageBox.Show( string.Format( "Could not create '{0}' on '{1}'.  Reason: {2}", _database, _server, eh.Message ), "Database creation failed", MessageBoxButtons.OK, MessageBoxIcon.Error );
          DialogResult = DialogResult.Abort;
        }
      }
      else if( upgradeDatabase )
      {
        try
        {
          databaseSetup.UpgradeDatabase();
        }
        catch( Exception eh )
        {
          MessageBox.Show( string.Format( "Could not upgrade '{0}' on '{1}' to version '{2}'.  Reason: {3}", _database, _server, "0.2.1", eh.Message ), "Database upgrade failed", MessageBoxButtons.OK, MessageBoxIcon.Error );
          DialogResult = DialogResult.Abort;
        }
      }

      // we've had a success, lets update the MRU
      if( mruGood )
      {
        SaveMRUList();
      }
    }

    /// <summary>
    /// Each recent list is stored as a registry string array. A value that is absent, or that is
    /// not a string array, yields null and leaves that combo box's items unchanged. The code also
    /// handles a null key, in which case nothing is loaded.
    /// </summary>
    private void LoadMRUList()
    {
      using( RegistryKey mruKey = RegistryUtility.OpenKey( "UserRoot:MRU" ) )
      {
        if( mruKey != null )
        {
          string[] databaseNames = mruKey.GetValue( "SQL Database Name" ) as string[];
          string[] serverNames = mruKey.GetValue( "SQL Server Name" ) as string[];
          string[] userNames = mruKey.GetValue( "SQL User Name" ) as string[];

          if( databaseNames != null )
          {
            comboBoxDatabaseName.Items.Clear();

            foreach( string databaseName in databaseNames )
            {
              comboBoxDatabaseName.Items.Add( databaseName );
            }
          }

          if( serverNames != null )
          {
            comboBoxServerName.Items.Clear();

            foreach( string serverName in serverNames )
            {
              comboBoxServerName.Items.Add( serverName );
            }
          }

          if( userNames != null )
          {
            comboBoxLogin.Items.Clear();

            foreach( string userName in userNames )
            {
              comboBoxLogin.Items.Add( userName );
            }
          }
        }
      }

    }

    /// <summary>
    /// The current text is merged into each list before writing, so the entry just used is saved at
    /// the top of its list. The password is never written to the registry.
    /// </summary>
    private void SaveMRUList()
    {
      UpdateMRU( comboBoxDatabaseName );
      UpdateMRU( comboBoxServerName );
      UpdateMRU( comboBoxLogin );

      using( RegistryKey mruKey = RegistryUtility.CreateKey( "UserRoot:MRU" ) )
      {
        mruKey.SetValue( "SQL Database Name", GetItemStrings( comboBoxDatabaseName ) );
        mruKey.SetValue( "SQL Server Name", GetItemStrings( comboBoxServerName ) );
        mruKey.SetValue( "SQL User Name", GetItemStrings( comboBoxLogin ) );
      }
    }

    /// <summary>
    /// Existing entries keep their position, and only text not yet in the list is inserted at the
    /// front. For example, a list of 10 entries plus a new server name grows to 11, and
    /// RemoveAt(10) drops the oldest entry at the end. The match is an exact, case-sensitive string
    /// comparison.
    /// </summary>
    private void UpdateMRU( ComboBox comboBox )
    {
      if( comboBox.Text != "" && !comboBox.Items.Contains( comboBox.Text ) )
      {
        comboBox.Items.Insert( 0, comboBox.Text );

        while( comboBox.Items.Count > 10 )
          comboBox.Items.RemoveAt( 10 );
      }
    }

    /// <summary>
    /// Copies the items into an array, calling ToString on each, so the result can be stored as a
    /// multi-string registry value.
    /// </summary>
    private string[] GetItemStrings( ComboBox comboBox )
    {
      string[] items = new string[comboBox.Items.Count];

      for( int i = 0; i < comboBox.Items.Count; i++ )
        items[i] = comboBox.Items[i].ToString();

      return items;
    }

    /// <summary>
    /// Compares the versions part by part, up to three dot-separated numbers, with missing parts
    /// counted as 0 and any fourth part ignored. For example, server "0.1.9" gives major 0-0=0,
    /// then minor 2-1=1, so the result is 1. Server "0.3" gives minor 2-3=-1. Non-numeric parts
    /// make int.Parse throw a FormatException.
    /// </summary>
    private int CompareSchemaVersions( string schemaVersionOnServer )
    {
      int comp = 0;

      // Identical strings short-circuit to 0 without any parsing.
      if( "0.2.1" != schemaVersionOnServer )
      {
        string[] compparts = "0.2.1".Split( '.' );
        string[] serverparts = schemaVersionOnServer.Split( '.' );

        int compmaj = 0, compmin = 0, comppoint = 0;
        if( compparts.Length >= 3 )
        {
          compmaj = int.Parse( compparts[0] );
          compmin = int.Parse( compparts[1] );
          comppoint = int.Parse( compparts[2] );
        }
        else if( compparts.Length == 2 )
        {
          compmaj = int.Parse( compparts[0] );
          compmin = int.Parse( compparts[1] );
        }
        else if( compparts.Length == 1 )
        {
          compmaj = int.Parse( compparts[0] );
        }

        int servmaj = 0, servmin = 0, servpoint = 0;
        if( serverparts.Length >= 3 )
        {
          servmaj = int.Parse( serverparts[0] );
          servmin = int.Parse( serverparts[1] );
          servpoint = int.Parse( serverparts[2] );
        }
        else if( serverparts.Length == 2 )
        {
          servmaj = int.Parse( serverparts[0] );
          servmin = int.Parse( serverparts[1] );
        }
        else if( serverparts.Length == 1 )
        {
          servmaj = int.Parse( serverparts[0] );
        }

        comp = compmaj - servmaj;
        if( comp == 0 )
        {
          comp = compmin - servmin;
          if( comp == 0 )
          {
            comp = comppoint - servpoint;
          }
        }
      }

      return comp;
    }

    /// <summary>
    /// The password is not required, so an empty password can still be submitted.
    /// </summary>
    private bool OkValid()
    {
      return ( comboBoxDatabaseName.Text.Length > 0 && comboBoxServerName.Text.Length > 0 && comboBoxLogin.Text.Length > 0 );
    }

    private void comboBox_Leave( object sender, System.EventArgs e )
    {
      buttonOK.Enabled = OkValid();
    }

    /// <summary>
    /// Clicking the form's background opens the same help topic as the Help button.
    /// </summary>
    private void DatabaseSetupForm_Click(object sender, EventArgs e)
    {
      HelpUtility.ShowTopic("DatabaseSetupForm.html");
    }

    private void buttonHelp_Click(object sender, EventArgs e)
    {
      HelpUtility.ShowTopic("DatabaseSetupForm.html");
    }
  }
}
