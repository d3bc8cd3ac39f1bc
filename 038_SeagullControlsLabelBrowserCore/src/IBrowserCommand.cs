using System;

namespace Seagull.Controls.LabelBrowser.Core
{
	/// <summary>
	/// Command that should be bound to commands supplied by a File Type (i.e. Label's "print" button or double click Label's "open" command
	/// </summary>
	public interface IBrowserCommand
	{
		/// <summary>
		/// Returns bool; what true or false means is left to the file type supplying the command.
		/// </summary>
		bool Execute(BrowserItem browserItem);
	}
}
