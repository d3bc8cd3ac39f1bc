// Event data classes of the Suite Controls wrappers that the handler delegates beside name. No part of
// the suite raises or handles these events, so they carry no fields.
namespace AxXtremeSuiteControls
{
    public class _DListViewEvents_OLEDragOverEvent
    {
    }

    public class _DListViewEvents_OLEStartDragEvent
    {
    }

    public class _DMonthCalendarEvents_DateClickEvent
    {
    }

    public class _DMonthCalendarEvents_MouseDownEvent
    {
    }

    public class _DMonthCalendarEvents_MouseMoveEvent
    {
    }

    public class _DMonthCalendarEvents_MouseUpEvent
    {
    }

    public class _DMonthCalendarEvents_SelChangeEvent
    {
    }

    public class _DPushButtonEvents_KeyDownEvent
    {
    }

    public class _DPushButtonEvents_KeyPressEvent
    {
    }

    public class _DPushButtonEvents_KeyUpEvent
    {
    }

    public class _DPushButtonEvents_MouseDownEvent
    {
    }

    public class _DPushButtonEvents_MouseMoveEvent
    {
    }

    public class _DPushButtonEvents_MouseUpEvent
    {
    }

    public class _DPushButtonEvents_OLEDragDropEvent
    {
    }

    public class _DPushButtonEvents_OLEDragOverEvent
    {
    }

    public class _DRadioButtonEvents_KeyDownEvent
    {
    }

    public class _DRadioButtonEvents_KeyPressEvent
    {
    }

    public class _DRadioButtonEvents_KeyUpEvent
    {
    }

    public class _DRadioButtonEvents_MouseDownEvent
    {
    }

    public class _DRadioButtonEvents_MouseMoveEvent
    {
    }

    public class _DRadioButtonEvents_MouseUpEvent
    {
    }

    public class _DRadioButtonEvents_OLEDragDropEvent
    {
    }

    public class _DRadioButtonEvents_OLEDragOverEvent
    {
    }

    public class _DResizerEvents_MouseDownEvent
    {
    }

    public class _DResizerEvents_MouseMoveEvent
    {
    }

    public class _DResizerEvents_MouseUpEvent
    {
    }

    public class _DResizerEvents_MouseWheelEvent
    {
    }

    public class _DSliderEvents_MouseDownEvent
    {
    }

    public class _DSliderEvents_MouseMoveEvent
    {
    }

    public class _DSliderEvents_MouseUpEvent
    {
    }

    public class _DTabControlEvents_BeforeItemClickEvent
    {
    }

    public class _DTabControlEvents_MouseMoveEvent
    {
    }

    public class _DTabControlEvents_MouseUpEvent
    {
    }

    public class _DTabControlEvents_NavigateButtonClickEvent
    {
    }

    public class _DTabControlEvents_OLEDragDropEvent
    {
    }

    public class _DTabControlEvents_OLEDragOverEvent
    {
    }

    public class _DTabControlEvents_SelectedChangedEvent
    {
    }

    public class _DTabControlPageEvents_MouseDownEvent
    {
    }

    public class _DTabControlPageEvents_MouseUpEvent
    {
    }

    public class _DTabControlPageEvents_OLEDragDropEvent
    {
    }

    public class _DTabControlPageEvents_OLEDragOverEvent
    {
    }

    public class _DTaskDialogEvents_ButtonClickedEvent
    {
    }

    public class _DTaskDialogEvents_ExpandButtonClickedEvent
    {
    }

    public class _DTaskDialogEvents_HyperlinkClickedEvent
    {
    }

    public class _DTaskDialogEvents_RadioButtonClickedEvent
    {
    }

    public class _DTaskDialogEvents_TimerEvent
    {
    }

    public class _DTaskDialogEvents_VerificationClickedEvent
    {
    }

    public class _DTrayIconEvents_MouseDownEvent
    {
    }

    public class _DTrayIconEvents_MouseUpEvent
    {
    }

    public class _DTreeViewEvents_AfterLabelEditEvent
    {
    }

    public class _DTreeViewEvents_BeforeLabelEditEvent
    {
    }

    public class _DTreeViewEvents_CollapseEvent
    {
    }

    public class _DTreeViewEvents_ExpandEvent
    {
    }

    public class _DTreeViewEvents_KeyDownEvent
    {
    }

    public class _DTreeViewEvents_KeyPressEvent
    {
    }

    public class _DTreeViewEvents_KeyUpEvent
    {
    }

    public class _DTreeViewEvents_MouseDownEvent
    {
    }

    public class _DTreeViewEvents_MouseMoveEvent
    {
    }

    public class _DTreeViewEvents_MouseUpEvent
    {
    }

    public class _DTreeViewEvents_NodeCheckEvent
    {
    }

    public class _DTreeViewEvents_NodeClickEvent
    {
    }

    public class _DTreeViewEvents_OLECompleteDragEvent
    {
    }

    public class _DTreeViewEvents_OLEDragDropEvent
    {
    }

    public class _DTreeViewEvents_OLEDragOverEvent
    {
    }

    public class _DTreeViewEvents_OLEStartDragEvent
    {
    }

    public class _DWebBrowserEvents_BeforeNavigate2Event
    {
    }

    public class _DWebBrowserEvents_CommandStateChangeEvent
    {
    }

    public class _DWebBrowserEvents_DocumentCompleteEvent
    {
    }

    public class _DWebBrowserEvents_NavigateComplete2Event
    {
    }

    public class _DWebBrowserEvents_NavigateErrorEvent
    {
    }

    public class _DWebBrowserEvents_NewWindow2Event
    {
    }

    public class _DWebBrowserEvents_ProgressChangeEvent
    {
    }

    public class _DWebBrowserEvents_PropertyChangeEvent
    {
    }

    public class _DWebBrowserEvents_SetSecureLockIconEvent
    {
    }

    public class _DWebBrowserEvents_StatusTextChangeEvent
    {
    }

    public class _DWebBrowserEvents_TitleChangeEvent
    {
    }

    public class _DWebBrowserEvents_WindowClosingEvent
    {
    }

    public class _DWebBrowserEvents_WindowSetHeightEvent
    {
    }

    public class _DWebBrowserEvents_WindowSetLeftEvent
    {
    }

    public class _DWebBrowserEvents_WindowSetResizableEvent
    {
    }

    public class _DWebBrowserEvents_WindowSetTopEvent
    {
    }

    public class _DWebBrowserEvents_WindowSetWidthEvent
    {
    }
}
