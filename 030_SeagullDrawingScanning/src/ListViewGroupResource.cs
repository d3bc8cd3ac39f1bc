using System;
using System.Runtime.Serialization;
using System.Windows.Forms;

namespace Seagull.Drawing.Scanning
{
	/// <summary>
	/// A device list group as ScannerSetupForm.resx holds it. Mono cannot read a ListViewGroup
	/// back from a resource (its item list stays unset), so the resource holds this and reading
	/// it gives the group.
	/// </summary>
	[Serializable]
	internal sealed class ListViewGroupResource : IObjectReference
	{
		private string _name;
		private string _header;

		public object GetRealObject(StreamingContext context)
		{
			return new ListViewGroup(_name, _header);
		}
	}
}
