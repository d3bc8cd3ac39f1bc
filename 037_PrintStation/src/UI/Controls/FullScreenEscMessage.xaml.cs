/*
 * Shows a fixed localized prompt telling the user to press the ESC key.
 */
using System.Windows;
using System.Windows.Controls;
using Seagull.Library;
using PrintStation.Support;

namespace PrintStation.UI.Controls
{
    public partial class FullScreenEscMessage : UserControl
    {
        public FullScreenEscMessage()
        {
            InitializeComponent();
            // The text is fetched once in the constructor, so a language change after construction
            // is not reflected here.
            _textMessage.Text = Localize.GetString("Message_PressESCKey");
        }
    }
}
