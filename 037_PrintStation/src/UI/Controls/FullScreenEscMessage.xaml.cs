using System.Windows;
using System.Windows.Controls;
using Seagull.Library;

namespace PrintStation.UI.Controls
{
    public partial class FullScreenEscMessage : UserControl
    {
        /// <summary>
        /// The markup holds only an empty grid.
        /// </summary>
        public FullScreenEscMessage()
        {
            InitializeComponent();
        }
    }
}
