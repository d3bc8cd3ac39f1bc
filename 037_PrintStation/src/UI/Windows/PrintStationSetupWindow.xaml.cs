using System;
using System.Configuration;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using PrintStation.Support;

namespace PrintStation.UI.Windows
{
    public partial class PrintStationSetupWindow : Window
    {
        #region "Class enumerations"

        public enum OptionsTab
        {
            General,
            Regional
        }

        #endregion "Class enumerations"

        #region "Private members"

        private AppData _appData;
        private bool _positionChecked;

        #endregion "Private members"

        #region "Public methods"

        /// <summary>
        /// Panels receive the shared AppData before the tab is selected, so SetFocusFirstItem runs
        /// on panels that already hold their settings.
        /// </summary>
        public PrintStationSetupWindow(OptionsTab tab, AppData appData)
        {
            //Initialize
            InitializeComponent();
            Title = Localize.GetString("Control_PrintStationSetup");

            //Init member data
            _appData = appData;

            //connect panels to settings
            _panelGeneralOptions.AppData = _appData;
            _panelRegionalSettings.AppData = _appData;

            //Set the active tab
            this.CurrentTab = tab;
        }

        //Sets or returns the current tab
        public OptionsTab CurrentTab
        {
            // Falls back to General when neither tab is selected, so callers always get a defined
            // value.
            get
            {
                //return the active tab
                if (_tabControl.SelectedItem == _generalOptionsTab)
                    return OptionsTab.General;
                else if (_tabControl.SelectedItem == _regionalSettingsTab)
                    return OptionsTab.Regional;
                else
                    return OptionsTab.General;
            }
            set
            {
                //Layout form differently based on current layout
                switch (value)
                {
                    // UpdateLayout forces the newly selected tab's content to be realized before
                    // focus is set; without it the panel's controls may not exist yet.
                    case OptionsTab.General:
                        _tabControl.SelectedItem = _generalOptionsTab;
                        this.UpdateLayout();
                        _panelGeneralOptions.SetFocusFirstItem();
                        break;

                    case OptionsTab.Regional:
                        _tabControl.SelectedItem = _regionalSettingsTab;
                        this.UpdateLayout();
                        _panelRegionalSettings.SetFocusFirstItem();
                        break;
                }
            }
        }

        #endregion "Public methods"

        #region "Event handlers"

        //Cancel button clicked
        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            //Save panel
            _appData.LastSetupTab = this.CurrentTab;

            //Exit
            this.DialogResult = false;
            // The last tab is remembered even on cancel, but AppData is not saved here, so it
            // persists only if saved later.
            this.Close();
        }

        //OK button clicked
        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            //Init
            string folderLocation = _panelGeneralOptions.FolderLocation;

            //Make sure FolderLocation is valid
            if (!Directory.Exists(folderLocation))
            {
                //Display the general tab
                this.CurrentTab = OptionsTab.General;

                //Set focus to the dialog
                _panelGeneralOptions.SetFolderControlFocus();

                //Warn user
                string message = Localize.GetString("Message_InvalidFolder");
                // The invalid path is passed as format argument {0}, so the localized message
                // should contain that placeholder or nothing is shown of it.
                string text = string.Format(message, folderLocation);
                string caption = Localize.GetString("Control_MainWindowTitle");
                // Returning here keeps the dialog open, and nothing is written, so an invalid
                // folder never reaches the settings files.
                MessageBox.Show(this, text, caption);
                return;
            }

            //Do it
            try
            {
                //Check for language changed
                if (_panelRegionalSettings.LanguageChanged)
                {
                    //Warn user
                    string message = Localize.GetString("Message_RestartRequired");
                    // The restart warning is shown before any settings are written; the folder is
                    // also passed as a format argument.
                    string text = string.Format(message, folderLocation);
                    string caption = Localize.GetString("Control_MainWindowTitle");
                    MessageBox.Show(this, text, caption);
                }

                //Show wait cursor
                this.Cursor = System.Windows.Input.Cursors.Wait;

                //Update files
                _panelGeneralOptions.WriteSettings();
                // Both panels write before AppData.Save, so the saved state includes their
                // changes; if a write throws, the dialog stays open and the cursor is still
                // restored by the finally block.
                _panelRegionalSettings.WriteSettings();

                //Save panel
                _appData.LastSetupTab = this.CurrentTab;

                //Save the app
                _appData.Save();
            }
            catch (ConfigurationErrorsException ex)
            {
                //A settings file could not be written: say so and keep the dialog open
                MessageBox.Show(this, ex.Message, Localize.GetString("Control_MainWindowTitle"));
                return;
            }
            finally
            {
                //Restore cursor
                this.Cursor = System.Windows.Input.Cursors.Arrow;
            }

            //Exit
            this.DialogResult = true;
            // Reached only when no exception escaped the try block.
            this.Close();
        }

        //Help button clicked
        private void ButtonHelp_Click(object sender, RoutedEventArgs e)
        {
            //Show help
            HelpUtility.ShowHelp("PrintStationSetupForm");
        }

        //Gets called when tab control is finished loading
        private void TabControl_Loaded(object sender, RoutedEventArgs e)
        {
            //Init
            TabControl tabControl = sender as TabControl;

            //Do the general tab and then the regional tab
            double maxHeight = 0;
            // Each tab's content is measured with unlimited space, and the largest width and
            // height are kept, for example 300x200 and 250x260 give 300x260.
            double maxWidth = 0;
            foreach (TabItem item in tabControl.Items)
            {
                //Get the content inside the tab
                UIElement child = item.Content as UIElement;
                // Tab content that is not a UIElement, such as plain text, is skipped and does not
                // affect the size.
                if (child != null)
                {
                    //Measure the child content
                    child.Measure(new Size(double.MaxValue, double.MaxValue));

                    //Find max height
                    if (child.DesiredSize.Height > maxHeight)
                        maxHeight = child.DesiredSize.Height;

                    //Find max width
                    if (child.DesiredSize.Width > maxWidth)
                        maxWidth = child.DesiredSize.Width;
                }
            }

            //Set the maximum height and width so that all tabs are the same size
            foreach (TabItem item in tabControl.Items)
            {
                //Set maximum height of content
                FrameworkElement child = item.Content as FrameworkElement;
                if (child != null)
                {
                    // Pinning Height, MinHeight and MaxHeight to the same value fixes every tab at
                    // one size, so with SizeToContent the window does not resize when tabs are
                    // switched.
                    child.Height = maxHeight;
                    child.MaxHeight = maxHeight;
                    child.MinHeight = maxHeight;

                    child.Width = maxWidth;
                    child.MaxWidth = maxWidth;
                    child.MinWidth = maxWidth;
                }
            }
        }

        //Gets called when this window is activated
        private void Window_Activated(object sender, EventArgs e)
        {
            //Do this only once
            if (!_positionChecked)
            {
                //Make sure form is on the screen
                WindowUtility.KeepWindowOnScreen(this);

                //Only once
                _positionChecked = true;
            }
        }

        #endregion "Event handlers"
    }
}
