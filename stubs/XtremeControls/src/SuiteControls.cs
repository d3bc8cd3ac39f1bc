// Stands in for the Suite Controls and TaskPanel ActiveX interop (XtremeSuiteControls, XtremeTaskPanel):
// the global settings whose License Maestro sets at start, and the popup control's item and event
// interface that the popup wrapper of part 019 names. The License strings are kept, not checked.
namespace XtremeSuiteControls
{
	public interface ISuiteControlsGlobalSettings
	{
		string License { get; set; }
	}

	public class SuiteControlsGlobalSettingsClass : ISuiteControlsGlobalSettings
	{
		public string License { get; set; }
	}

	public class PopupControlItem
	{
	}

	public interface _DPopupControlEvents
	{
		void StateChanged();
		void ItemClick(PopupControlItem item);
	}
}

namespace XtremeTaskPanel
{
	public interface ITaskPanelGlobalSettings
	{
		string License { get; set; }
	}

	public class TaskPanelGlobalSettingsClass : ITaskPanelGlobalSettings
	{
		public string License { get; set; }
	}
}
