using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Seagull.Library.Graphics;
using PrintStation.Support;

namespace PrintStation.UI.PrintWizard
{
    /// <summary>
    /// Interaction logic for PrintWizard.xaml
    /// </summary>
    public partial class PrintWizardWindow : UserControl
    {
        // ====================================================================
        #region Events

        // 
        // Wizard finished event.
        // 
        public event EventHandler WizardFinished;

        // 
        // Wizard cancelled event.
        // 
        public event EventHandler WizardCanceled;
        #endregion

        // ====================================================================
        #region Private Member Variables

        // The parent grid on which to add the wizard window.
        private Grid _owner = null;
        #endregion

        // ====================================================================
        #region Constructors
        //
        // Constructor.
        // 
        // ====================================================================
        public PrintWizardWindow(Grid owner)
        {
            InitializeComponent();
            _owner = owner;

            // Set an event that indicates if the print wizard is finished or canceled.
            _printWizardPanel.WizardFinished += new EventHandler(this.PrintWizardPanel_WizardFinished);
            _printWizardPanel.WizardCanceled += new EventHandler(this.PrintWizardPanel_WizardCanceled);

            // Set attributes for page layout.
            this.SetValue(Grid.RowProperty, 0);
            // Spanning all three rows makes the wizard cover the whole main window.
            this.SetValue(Grid.RowSpanProperty, 3);
            this.Visibility = Visibility.Visible;
            // The wizard starts fully transparent and is faded in by the Loaded handler.
            this.Opacity = 0;
        }
        #endregion

        // ====================================================================
        #region Public Methods
        //
        // Add a page to the wizard.
        // 
        public void Add(PrintWizardPageItem page)
        {
            _printWizardPanel.Add(page);
        }

        //
        // Show the window and fade it in.
        // 
        public void Show()
        {
            // Adding the control to the grid triggers Loaded, which starts the fade.
            _owner.Children.Add(this);
        }

        //
        // Close the window.
        // 
        public void Close()
        {
            // Close only hides the control; it is never removed from the owner grid.
            this.Visibility = Visibility.Hidden;
        }
        #endregion

        // ====================================================================
        #region Event Handler
        //
        // Load event handler, shows the window.
        // 
        private void PrintWizardWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Fade in the wizard.
            FadeInEffect fadeIn = new FadeInEffect(3);
            fadeIn.Start(this);
            // Yield.Wait(250) pauses on the UI thread after the fade-in is started.
            Yield.Wait(250);
        }

        //
        // Called if the user cancels the wizard. 
        // 
        private void PrintWizardPanel_WizardCanceled(object sender, EventArgs e)
        {
            Close();
            if (WizardCanceled != null)
                WizardCanceled(this, new EventArgs());
        }

        //
        // Called if the user successfully completed the wizard.
        // 
        private void PrintWizardPanel_WizardFinished(object sender, EventArgs e)
        {
            Close();
            if (WizardFinished != null)
                WizardFinished(this, new EventArgs());
        }
        #endregion
    }
}
