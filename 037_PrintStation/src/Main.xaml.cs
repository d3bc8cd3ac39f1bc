using System;
using System.Diagnostics;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using PrintStation.Support;
using PrintStation.Commands;
using Seagull.Controls.LabelBrowser;
using Seagull.Controls.LabelBrowser.Core;
using Seagull.Framework.About;
using Seagull.Library.Graphics;
using PrintStation.UI.Controls;
using PrintStation.UI.Windows;

namespace PrintStation
{
    /// <summary>
    /// Interaction logic for Main.xaml
    /// </summary>
    public partial class Main : Window
    {
        // ====================================================================
        #region Constants

        // The main windows dimensions.
        private const int _defaultWidth = 700;
        /// <summary>
        /// Used by SetDefaultWindowState when no usable saved position exists, either because none
        /// was stored or because it has zero width and height.
        /// </summary>
        private const int _defaultHeight = 500;

        #endregion

        // ====================================================================
        #region Private Member Variables

        // Is the application fullscreen?
        bool _fullScreen = false;

        // Application specific user data that is serialized to file.
        private AppData _appData = null;

        #endregion

        // ====================================================================
        #region Constructor
        //
        // Constructor.
        // 
        // ====================================================================
        public Main(AppData appData)
        {
            // Any failure while restoring settings is shown to the user rather than thrown, so the
            // window is still constructed and can open.
            try
            {
                _appData = appData;
                InitializeComponent();
                _buttonAdmin.ToolTip = Localize.GetString("ToolTip_CustomizeAndControl");
                _menuGeneralOptions.Header = Localize.GetString("Menu_GeneralOptions");
                _menuPasswordSetup.Header = Localize.GetString("Menu_PasswordSetup");
                _menuHelp.Header = Localize.GetString("Menu_Help");
                _menuAbout.Header = Localize.GetString("Menu_About");
                _labelZoom.Content = Localize.GetString("Control_Size");
                _thumbnailViewButton.ToolTip = Localize.GetString("ToolTip_SimpleItemView");
                _tileViewButton.ToolTip = Localize.GetString("ToolTip_VerboseItemView");

                // Position and size are restored before SetFullScreen, because going full screen
                // saves the current bounds and restoring from full screen reloads them.
                LoadMainWindowState();
                // At this point IsLoaded is false, so passing false here never asks for the admin
                // password even when one is required to leave full screen.
                SetFullScreen(_appData.ShowFullScreenAtStartup);
                _labelBrowser.Zoom                 = _appData.ZoomLevel;
                _labelBrowser.ClickWaitMilliseconds = _appData.ClickWaitMilliseconds;
                _labelTitle.Text                   = _appData.SiteTitle;
                // This sets the sort order and its tool tip, but the toggle state is set
                // separately on the next line.
                ArrangeBrowserItems(_appData.LastArrangeItems);
                // Set the sorting toggle button and tool tip.
                _sortByTypeButton.IsChecked        = (_appData.LastArrangeItems == AppData.ArrangeItems.ByType) ? true : false;
                // This overwrites the tool tip that ArrangeBrowserItems just set, so after ByType
                // is restored the tool tip reads "sort by type" rather than "sort by name".
                _sortByTypeToolTip.Content         = Localize.GetString("ToolTip_SortByType");
            }
            catch (Exception ex)
            {
                DisplayUnknownError(ex);
            }
        }
        #endregion

        // ====================================================================
        #region Event Handlers
        //
        // Key Down
        // 
        // ====================================================================
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Held keys are ignored, so ctrl+S or a failed password prompt does not open
            // repeatedly while a key auto-repeats.
            if (!e.IsRepeat && e.IsDown)
            {
                // ctrl+F shows/restores fullscreen.
                if ((Keyboard.Modifiers == ModifierKeys.Control) && (e.Key == Key.F))
                {
                    // Ctrl+F only enters full screen; leaving it is left to Escape or the button.
                    if (_fullScreen == false) SetFullScreen(true);
                }
                // ESC exits fullscreen.
                if (e.Key == Key.Escape)
                {
                    // Escape goes through SetFullScreen(false) only when the window is full screen.
                    // That path can ask for the admin password and reloads the saved
                    // window bounds.
                    if (_fullScreen) SetFullScreen(false);
                }
                // ctrl+S for setup.
                if ((Keyboard.Modifiers == ModifierKeys.Control) && (e.Key == Key.S))
                {
                    ShowSetupWindow();
                }
                // ctrl+T and ctrl+V to switch between thumbnail and tile view.
                if ((Keyboard.Modifiers == ModifierKeys.Control) && (e.Key == Key.T))
                {
                    SetBrowserView(LabelBrowser.BrowserView.Thumbnails, false, true);
                }
                if ((Keyboard.Modifiers == ModifierKeys.Control) && (e.Key == Key.V))
                {
                    SetBrowserView(LabelBrowser.BrowserView.Tiles, true, false);
                }
				// F1 shows help.
				if (e.Key == Key.F1 && e.IsRepeat == false)
				{
					ShowHelp();
				}
			}
            // The base handler runs for every key, including the shortcuts handled above.
            base.OnKeyDown(e);
        }

        //
        // Full screen button event handler.
        // 
        private void FullScreen_Click(object sender, RoutedEventArgs e)
        {
            SetFullScreen(!_fullScreen);
        }

        //
        // Sort by type button event handler.
        // 
        private void SortByType_Click(object sender, RoutedEventArgs e)
        {
            // IsChecked is a nullable bool, so only a true value selects ByType; false or null
            // fall back to ByName.
            if ((_sortByTypeButton.IsChecked == true))
                ArrangeBrowserItems(AppData.ArrangeItems.ByType);
            else 
                ArrangeBrowserItems(AppData.ArrangeItems.ByName);
            
            // The control is invalidated so it redraws in the new order.
            _labelBrowser.Invalidate();
        }

        //
        // Main window closing event handler.
        // 
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Settings are saved and the application shuts down on every close, including Exit on
            // the startup window.
            ShutdownApplication();
        }

        //
        // Main window loaded event handler.
        // 
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Failures are shown in a message box only after the splash screen is closed, so the
            // box is not hidden behind it.
            try
            {
                // Get a handle to the main window.
                IntPtr winHandle = new WindowInteropHelper(this).Handle;

                // Pass this handle to the task manager singleton through its static property.
                // This is so the manager can be suspended and resumed.
                TaskManagerSingleton.ParentWindow = winHandle;

                // Is this the first time the program has been run (is the site folder empty).
                if (string.IsNullOrEmpty(_appData.SiteFolder))
                {
                    // Create the startup window.
                    StartupWindow startupWindow = new StartupWindow(_mainGrid);
                    // These handlers are the only way out of the first-run screen: OK loads the
                    // chosen site, and Exit closes the window.
                    startupWindow.OKButtonClick += StartupWindow_OKButtonClick;
                    startupWindow.ExitButtonClick += StartupWindow_ExitButtonClick;

                    // Set any attributes from the app data.
                    startupWindow.SiteLocation = _appData.SiteFolder;

                    // Hide the splash screen.
                    Splash.Instance.Close();

                    // Move the main window in front of other applications.
                    this.Activate();

                    // Add the welcome window to the main grid and display it.
                    startupWindow.SetValue(Grid.RowProperty, 0);
                    // Spanning all three rows makes the startup window cover the title bar, the
                    // browser and the zoom bar.
                    startupWindow.SetValue(Grid.RowSpanProperty, 3);
                    startupWindow.Show();
                }
                else
                {
                    // The site folder was specified, so we will load the data.
					Splash.Instance.LoadingProgressText = Localize.GetString("Message_Searching");

					// Setup the label browser and display the data.
					InitializeLabelBrowser();
					// InitializeLabelBrowser must run before UpdateLabelBrowser so the file types
					// and commands are registered before LabelFolder is set.
					UpdateLabelBrowser();

					// Hide the splash screen.
					Splash.Instance.Close();

					// Move the main window in front of other applications.
					this.Activate();
				}

				// Now that the page is loaded, maximize it if it was left maximized.
				if (_appData.LastMainWindowState == WindowState.Maximized)
				{
					// The window is maximized only after loading, so the content lays out at
					// normal size first.
					this.WindowState = WindowState.Maximized;
				}
			}
            catch (Exception ex)
            {
                Splash.Instance.Close();
                DisplayUnknownError(ex);
            }
        }

        //
        // Startup window event handler. We exit if the user presses exit on the startup wizard.
        // 
        private void StartupWindow_ExitButtonClick(Object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        //
        // Startup OK button event handler. 
        // 
        private void StartupWindow_OKButtonClick(Object sender, RoutedEventArgs e)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                StartupWindow startupWindow = sender as StartupWindow;
                // The chosen folder is stored in memory only; it is written to disk by
                // ShutdownApplication.
                _appData.SiteFolder = startupWindow.SiteLocation;

                // Setup the label browser and display the data.
                InitializeLabelBrowser();
                UpdateLabelBrowser();
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        //
        // Setup button event handler. Display the setup window.
        // 
        private void Setup_Click(object sender, RoutedEventArgs e)
        {
            ShowSetupWindow();
        }

        //
        // About button event handler. Display the about window.
        // 
        private void About_Click(object sender, RoutedEventArgs e)
        {
            ShowAbout();
        }

        //
        // Administrator → Set Admin Password event handler.
        // 
        private void AdminSetup_Click(object sender, RoutedEventArgs e)
        {
            ShowAdministrationSetup();
        }

        //
        // Help button event handler.
        // 
        private void Help_Click(object sender, RoutedEventArgs e)
        {
			ShowHelp();
        }

        //
        // Change to thumbnail view.
        // 
        private void ThumbnailViewButton_Click(object sender, RoutedEventArgs e)
        {
            SetBrowserView(LabelBrowser.BrowserView.Thumbnails, false, true);
        }

        //
        // Change to tile view.
        // 
        private void TileViewButton_Click(object sender, RoutedEventArgs e)
        {
            SetBrowserView(LabelBrowser.BrowserView.Tiles, true, false);
        }
        #endregion

        // ====================================================================
        #region Private Methods

        //
        // Initialize the label browser control.
        // 
        private void InitializeLabelBrowser()
        {
            // Create the button handlers the label browser passes control to when a file is executed.
            CommandPrintLabel commandPrintLabel = new CommandPrintLabel(_appData, _mainGrid, _labelBrowser);
            // One command instance handles both .btxml scripts and batch files.
            CommandRunCommandFile commandRunCommandFile = new CommandRunCommandFile(_appData, _mainGrid, _labelBrowser);

            // Set some global properties.
            _labelBrowser.Site.ErrorMessage_FolderNotSpecified = Localize.GetString("Message_FolderNotSpecified");
            _labelBrowser.Site.ErrorMessage_NoBrowserItemsFound = Localize.GetString("Message_NoBrowserItemsFound");
            _labelBrowser.Site.ErrorMessage_FolderDeniedAccess = Localize.GetString("Message_FolderDeniedAccess");
            _labelBrowser.Site.ErrorMessage_FolderDoesNotExist = Localize.GetString("Message_FolderDoesNotExist");

            // Setup the file types and their respective data for the control to display.
            // This makes the browser control extensible for customizable file types.
            // The description of the base label format .btw file.
            _labelBrowser.Site.AddFileType(CreateLabelBrowserFileType(InitializeFileType(new FileTypeBtw()), commandPrintLabel, @"Control_BarTenderLabelFormatDescription"));
            // The description of the .btxml file type.
            _labelBrowser.Site.AddFileType(CreateLabelBrowserFileType(InitializeFileType(new FileTypeBtXml()), commandRunCommandFile, @"Control_BarTenderXMLScriptDescription"));
            // The description of the batch file type.
            _labelBrowser.Site.AddFileType(CreateLabelBrowserFileType(InitializeFileType(new FileTypeBtBatch()), commandRunCommandFile, @"Control_BarTenderBatchDescription"));

            // Set the initial view in the browser to the view the user or site designer selected.
            if (_appData.DefaultSiteView == AppData.SiteView.Last)
                _labelBrowser.View = _appData.LastSiteView;
            else
                _labelBrowser.View = (_appData.DefaultSiteView == AppData.SiteView.Thumbnails) ? LabelBrowser.BrowserView.Thumbnails : LabelBrowser.BrowserView.Tiles;
            
            // Get the view columns.
            int tileViewColumns = _appData.TileViewColumns;
            // Only 1 to 5 columns are accepted; any other stored value leaves the control's own
            // column count in place.
            if ((tileViewColumns > 0) && (tileViewColumns <= 5))
                _labelBrowser.TileViewColumns = tileViewColumns;

            // Set the initial view toggle button states based on the default user or site designer settings.
            UpdateViewToggles(_thumbnailViewButton, (_labelBrowser.View == LabelBrowser.BrowserView.Thumbnails) ? true : false);
            UpdateViewToggles(_tileViewButton, (_labelBrowser.View == LabelBrowser.BrowserView.Tiles) ? true : false);

            // Disable controls if we have nothing to show.
            EnableLabelBrowserControls(!_labelBrowser.HasError);
        }

        // Initialize file type properties.
        private IFileType InitializeFileType(IFileType fileType)
        {
            // Every file type uses the same thumbnail sizes taken from the app data.
            fileType.ImageCreateSize = _appData.ThumbnailCreateSize;
            fileType.ImageDecodeSize = _appData.ThumbnailDecodeSize;
            return fileType;
        }

        //
        // Enable or disable browse controls based on whether the browser has error.
        // 
        private void EnableLabelBrowserControls(bool enable)
        {
            _thumbnailViewButton.IsEnabled = enable;
            _tileViewButton.IsEnabled = enable;
            _zoomSlider.IsEnabled = enable;
            _fullScreenButton.IsEnabled = enable;
            _sortByTypeButton.IsEnabled = enable;
            _labelZoom.IsEnabled = enable;
        }

        //
        // Create a browser file type.
        // 
        private IFileType CreateLabelBrowserFileType(IFileType fileTypeObject, IBrowserCommand executeCommand, string descriptionResourceName)
        {
            // Set the command and the description.
            fileTypeObject.ExecuteCommand = executeCommand;
            // Date and size captions are the same for every type; only the description differs.
            fileTypeObject.StringDescription = Localize.GetString(descriptionResourceName);

            fileTypeObject.StringDateModified = Localize.GetString("Control_DateModified");
            fileTypeObject.StringFileSize = Localize.GetString("Control_FileSize");

            // Return the configured object.
            return fileTypeObject;
        }

        //
        // Update the label browser's attributes based on current user application data.
        // 
        private void UpdateLabelBrowser()
        {
            // Set the folder to display .btw files in.
            _labelBrowser.LabelFolder = _appData.SiteFolder;
            // Set the title in case it has been changed.
            _labelTitle.Text = _appData.SiteTitle;
            // Set the method for printing.
            _labelBrowser.SingleClickToPrint = (_appData.ClickPrintMethod == AppData.ClickMethod.SingleClick) ? true : false;
            // Disable controls if we have nothing to show.
            EnableLabelBrowserControls(!_labelBrowser.HasError);
        }

        //
        // Update the toggle buttons depending on the view.
        // 
        private void UpdateViewToggles(System.Windows.Controls.Primitives.ToggleButton toggleButton, bool isChecked)
        {
            toggleButton.IsChecked = isChecked;
        }

        //
        // Display unknown exceptions.
        // 
        private void DisplayUnknownError(Exception ex)
        {
            string title = Localize.GetString("Control_MainWindowTitle");
            string unknown = Localize.GetString("Message_Unknown");
            // The stack trace is shown to the user along with the message.
            string exMessage = unknown + "\n\n " + ex.Message + " \n\n" + ex.StackTrace;
            MessageBox.Show(exMessage, title);
        }

        //
        // Show the main setup window.
        // 
        private void ShowSetupWindow()
        {
            try
            {
                // Flag to show the main setup window after optionally asking for admin password.
                bool showPrintSetup = true;
                this.Cursor = Cursors.Wait;

                // If we have an admin password, make the user do the administrator thing.
                if (!string.IsNullOrEmpty(_appData.AdminPassword))
                {
                    AdminPasswordWindow adminWindow = new AdminPasswordWindow(_appData.AdminPassword);
                    adminWindow.Owner = this;
                    bool? dialogResult = adminWindow.ShowDialog();
                    // The setup window is skipped only when the dialog returns false. A null
                    // result still lets setup open.
                    if (dialogResult == false)
                        showPrintSetup = false;
                }

                // If the admin password was correct, or if there isn't one, show the setup window.
                if (showPrintSetup)
                {
                    // Settings are reapplied only if the setup dialog returns true, meaning they
                    // were saved.
                    PrintStationSetupWindow setupWindow = new PrintStationSetupWindow(_appData.LastSetupTab, _appData);
                    setupWindow.Owner = this;
                    bool? dialogResult = setupWindow.ShowDialog();
                    // The user saved the settings, so update the label browser so it reflects the new changes.
                    if (dialogResult == true)
                        UpdateLabelBrowser();
                }
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        //
        // Set the browser view either thumbnail or tile.
        // 
        private void SetBrowserView(LabelBrowser.BrowserView view, bool tileChecked, bool thumbChecked)
        {
            try
            {
                this.Cursor = Cursors.Wait;
                _labelBrowser.View = view;
                // The view is read back from the control rather than from the argument, so the
                // saved value is whatever the control actually accepted.
                _appData.LastSiteView = _labelBrowser.View; // Save last view so it appears the same next time the data loads.
                UpdateViewToggles(_tileViewButton, tileChecked);
                UpdateViewToggles(_thumbnailViewButton, thumbChecked);
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

		//
		// Show the default help window in the default browser.
		// 
		private void ShowHelp()
		{
			HelpUtility.ShowHelp("PrintStationOverview");
		}

		//
		// Show the about dialog.
		// 
		private void ShowAbout()
        {
            try
            {
                this.Cursor = Cursors.Wait;
                AboutDialog about = new AboutDialog();
                about.Culture = Thread.CurrentThread.CurrentCulture;
                about.Title = Localize.GetString("Control_MainWindowTitle");
                about.SubTitle = Localize.GetString("Control_AboutSubTitle");
                about.CollectData();
                about.CenterOnOwner((int)this.Left, (int)this.Top, (int)this.Width, (int)this.Height);
                about.ShowDialog();
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        //
        // Show the administration password setup window.
        // 
        private void ShowAdministrationSetup()
        {
            try
            {
                this.Cursor = Cursors.Wait;
                AdminPasswordSetupWindow adminSetup = new AdminPasswordSetupWindow(_appData);
                adminSetup.Owner = this;
                adminSetup.ShowDialog();
            }
            finally
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        //
        // Change browser view order.
        // 
        private void ArrangeBrowserItems(AppData.ArrangeItems arrangeItemsBy)
        {
            if (arrangeItemsBy == AppData.ArrangeItems.ByType)
            {
                // Sorting "by type" uses the control's reverse type order.
                _labelBrowser.Site.SortBy = BrowserSite.SortFlags.ByReverseType;
                _sortByTypeToolTip.Content = Localize.GetString("ToolTip_SortByName");
            }
            else if (arrangeItemsBy == AppData.ArrangeItems.ByName)
            {
                _labelBrowser.Site.SortBy = BrowserSite.SortFlags.ByName;
                _sortByTypeToolTip.Content = Localize.GetString("ToolTip_SortByType");
            }
        }

        //
        // Load the last window state from the last time the program was running.
        // 
        private void LoadMainWindowState()
        {
            Rect position = _appData.LastMainWindowPositionAndSize;
            // Both an empty Rect and a zero-by-zero Rect are treated as "no saved position", so
            // the window falls back to a centred 700 by 500.
            if (position != Rect.Empty)
            {
                if ((position.Width == 0) && (position.Height == 0))
                {
                    SetDefaultWindowState();
                    return;
                }
                this.Left = position.Left;
                this.Top = position.Top;
                this.Width = position.Width;
                this.Height = position.Height;
                // The saved state can be Maximized here. Window_Loaded applies Maximized again
                // after loading.
                this.WindowState = _appData.LastMainWindowState;
            }
            else
            {
                SetDefaultWindowState();
            }
        }

        //
        // Save the window state.
        // 
        private void SaveMainWindowState()
        {
            // RestoreBounds is used so that a maximized window saves its normal size, not the size
            // of the screen.
            if (this.RestoreBounds != Rect.Empty)
                _appData.LastMainWindowPositionAndSize = this.RestoreBounds;

            _appData.LastMainWindowState = this.WindowState;
        }

        //
        // Set the default main window state.
        // 
        private void SetDefaultWindowState()
        {
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.Width = _defaultWidth;
            this.Height = _defaultHeight;
        }

        //
        // Shut down the application.
        // 
        private void ShutdownApplication()
        {
            SaveMainWindowState();
            // The zoom level and sort order are saved only at shutdown, not each time they change.
            _appData.ZoomLevel = _labelBrowser.Zoom;
            _appData.LastArrangeItems = _sortByTypeButton.IsChecked == true ? AppData.ArrangeItems.ByType : AppData.ArrangeItems.ByName;
            // Try to save the data but see if it's shutting down, save could throw an exception
            // cause some of the data could already be disposed.
            try
            {
                // Any exception from Save is swallowed, so shutdown always continues and settings
                // may silently not be written.
                _appData.Save();
            }
            catch { }

            // Shutdown the application.
            _labelBrowser.Shutdown(); // Shutdown all worker threads.
            // Worker threads are stopped before the application shuts down.
            System.Windows.Application.Current.Shutdown();
        }

        //
        // Set the fullscreen mode.
        // 
        private void SetFullScreen(bool fullScreen)
        {
            ImageSourceConverter iConverter = new ImageSourceConverter();
            if (fullScreen == true)
            {
                // Save the current size state, because we are going to full screen.
                SaveMainWindowState();
                // Make it full screen, remove titlebar.
                this.ResizeMode = ResizeMode.NoResize;
                // Topmost together with no border and a maximized window covers the taskbar.
                this.Topmost = true;
                _fullScreen = true;
                _fullScreenIcon.Source = (ImageSource)iConverter.ConvertFromString(@"pack://application:,,/Resources/Restore.png");
                _fullScreenToolTip.Content = Localize.GetString(@"ToolTip_FullScreenExit");
                // This is a bug in WPF. If you go into fullscreen from a maximized window, the control does not repaint properly.
                // To fix it, set these two lines once.
                this.WindowStyle = WindowStyle.None;
                // Switching to Normal and then Maximized forces a repaint. Setting Maximized alone
                // from an already maximized window would not change the state.
                this.WindowState = WindowState.Normal;
                this.WindowState = WindowState.Maximized;
                if (!_appData.ShowToolbarInFullScreen)
                    _toolbarPanel.Visibility = Visibility.Hidden;
                // Invalidate the control so it repaints.
                _mainGrid.InvalidateVisual();
                // A new Esc hint is added to the grid each time full screen is entered.
                ShowFullScreenEscMessage();
            }
            else
            {
                // Require a password to exit fullscreen?
                bool showRestore = true;
                // A password is asked for only after the window has loaded, only if the option is
                // set, and only if a password exists.
                if (IsLoaded && _appData.RequireAdminPasswordToExitFullscreen && !string.IsNullOrEmpty(_appData.AdminPassword))
                {
                    AdminPasswordWindow adminWindow = new AdminPasswordWindow(_appData.AdminPassword);
                    adminWindow.Owner = this;
                    bool? dialogResult = adminWindow.ShowDialog();
                    // Only a false result keeps full screen on; a null result restores the window.
                    if (dialogResult == false)
                        showRestore = false;

                }
                if (showRestore)
                {
                    this.ResizeMode = ResizeMode.CanResize;
                    this.WindowStyle = WindowStyle.ThreeDBorderWindow;
                    this.Topmost = false;
                    // This reloads the bounds saved when full screen was entered.
                    LoadMainWindowState();
                    _fullScreen = false;
                    _fullScreenIcon.Source = (ImageSource)iConverter.ConvertFromString(@"pack://application:,,/Resources/FullScreen.png");
                    _fullScreenToolTip.Content = Localize.GetString(@"ToolTip_FullScreen");
                    _toolbarPanel.Visibility = Visibility.Visible;
                    // Invalidate the control so it repaints.
                    _mainGrid.InvalidateVisual();
                }
            }
        }

        //
        // Show the escape message indicating to the user he can hit escape to exit fullscreen.
        // 
        private void ShowFullScreenEscMessage()
        {
            // Create the message to fade away and set its parameters.
            FullScreenEscMessage escMessage = new FullScreenEscMessage();
            // Row 1 places the hint over the browser area.
            escMessage.SetValue(Grid.RowProperty, 1);
            escMessage.Visibility = Visibility.Visible;
            escMessage.Opacity = 1.0;
            
            // Add the fade away message to the grid.
            _mainGrid.Children.Add(escMessage);

            // Start the fade away message through the dispatcher at background priority.
            Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new System.Windows.Threading.DispatcherOperationCallback(FadeEscMessageAway), escMessage);
        }

        //
        // Function called through the dispatcher to do an effect.
        // 
        object FadeEscMessageAway(object escMessage) 
        {  
            try
            {
                // Yield for a bit so the message will appear on the grid.
                Yield.Wait(1500);

                // Get the message.
                 FullScreenEscMessage escMessageObject = escMessage as FullScreenEscMessage;

                // Do the effect.
                FadeOutEffect effect = new FadeOutEffect(0.8);
                effect.Completed += new EventHandler(FadeEsc_Completed);
                // Start.
                effect.Start(escMessageObject);
            }
            catch (Exception ex)
            {
                DisplayUnknownError(ex);
            }

            // The DispatcherOperationCallback delegate requires a return value; null is returned.
            return null; // Must return
        }

        // 
        // Fade escape message completed event handler.
        // 
        private void FadeEsc_Completed(Object sender, EventArgs e)
        {
            try
            {
                // At the end of the fade effect, do this.
                _mainGrid.InvalidateVisual();
            }
            catch (Exception ex)
            {
                DisplayUnknownError(ex);
            }
        }
        #endregion
    }
}
