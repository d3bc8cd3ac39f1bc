namespace AxXtremeSuiteControls {
    
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DMonthCalendarEvents_DateClickEvent</summary>
    public delegate void _DMonthCalendarEvents_DateClickEventHandler(object sender, AxXtremeSuiteControls._DMonthCalendarEvents_DateClickEvent e);
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DMonthCalendarEvents_MouseDownEvent</summary>
    public delegate void _DMonthCalendarEvents_MouseDownEventHandler(object sender, AxXtremeSuiteControls._DMonthCalendarEvents_MouseDownEvent e);
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DMonthCalendarEvents_MouseMoveEvent</summary>
    public delegate void _DMonthCalendarEvents_MouseMoveEventHandler(object sender, AxXtremeSuiteControls._DMonthCalendarEvents_MouseMoveEvent e);
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DMonthCalendarEvents_MouseUpEvent</summary>
    public delegate void _DMonthCalendarEvents_MouseUpEventHandler(object sender, AxXtremeSuiteControls._DMonthCalendarEvents_MouseUpEvent e);
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DMonthCalendarEvents_SelChangeEvent</summary>
    public delegate void _DMonthCalendarEvents_SelChangeEventHandler(object sender, AxXtremeSuiteControls._DMonthCalendarEvents_SelChangeEvent e);
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DListViewEvents_OLEDragOverEvent</summary>
    public delegate void _DListViewEvents_OLEDragOverEventHandler(object sender, AxXtremeSuiteControls._DListViewEvents_OLEDragOverEvent e);
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DListViewEvents_OLEStartDragEvent</summary>
    public delegate void _DListViewEvents_OLEStartDragEventHandler(object sender, AxXtremeSuiteControls._DListViewEvents_OLEStartDragEvent e);
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DPopupControlEvents_ItemClickEvent</summary>
    public delegate void _DPopupControlEvents_ItemClickEventHandler(object sender, AxXtremeSuiteControls._DPopupControlEvents_ItemClickEvent e);
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DPushButtonEvents_KeyDownEvent</summary>
    public delegate void _DPushButtonEvents_KeyDownEventHandler(object sender, AxXtremeSuiteControls._DPushButtonEvents_KeyDownEvent e);
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DPushButtonEvents_KeyPressEvent</summary>
    public delegate void _DPushButtonEvents_KeyPressEventHandler(object sender, AxXtremeSuiteControls._DPushButtonEvents_KeyPressEvent e);
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DPushButtonEvents_KeyUpEvent</summary>
    public delegate void _DPushButtonEvents_KeyUpEventHandler(object sender, AxXtremeSuiteControls._DPushButtonEvents_KeyUpEvent e);
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DPushButtonEvents_MouseDownEvent</summary>
    public delegate void _DPushButtonEvents_MouseDownEventHandler(object sender, AxXtremeSuiteControls._DPushButtonEvents_MouseDownEvent e);
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DPushButtonEvents_MouseMoveEvent</summary>
    public delegate void _DPushButtonEvents_MouseMoveEventHandler(object sender, AxXtremeSuiteControls._DPushButtonEvents_MouseMoveEvent e);
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DPushButtonEvents_MouseUpEvent</summary>
    public delegate void _DPushButtonEvents_MouseUpEventHandler(object sender, AxXtremeSuiteControls._DPushButtonEvents_MouseUpEvent e);
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DPushButtonEvents_OLEDragDropEvent</summary>
    public delegate void _DPushButtonEvents_OLEDragDropEventHandler(object sender, AxXtremeSuiteControls._DPushButtonEvents_OLEDragDropEvent e);
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DPushButtonEvents_OLEDragOverEvent</summary>
    public delegate void _DPushButtonEvents_OLEDragOverEventHandler(object sender, AxXtremeSuiteControls._DPushButtonEvents_OLEDragOverEvent e);
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DRadioButtonEvents_KeyDownEvent</summary>
    public delegate void _DRadioButtonEvents_KeyDownEventHandler(object sender, AxXtremeSuiteControls._DRadioButtonEvents_KeyDownEvent e);
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DRadioButtonEvents_KeyPressEvent</summary>
    public delegate void _DRadioButtonEvents_KeyPressEventHandler(object sender, AxXtremeSuiteControls._DRadioButtonEvents_KeyPressEvent e);
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DRadioButtonEvents_KeyUpEvent</summary>
    public delegate void _DRadioButtonEvents_KeyUpEventHandler(object sender, AxXtremeSuiteControls._DRadioButtonEvents_KeyUpEvent e);
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DRadioButtonEvents_MouseDownEvent</summary>
    public delegate void _DRadioButtonEvents_MouseDownEventHandler(object sender, AxXtremeSuiteControls._DRadioButtonEvents_MouseDownEvent e);
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DRadioButtonEvents_MouseMoveEvent</summary>
    public delegate void _DRadioButtonEvents_MouseMoveEventHandler(object sender, AxXtremeSuiteControls._DRadioButtonEvents_MouseMoveEvent e);
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DRadioButtonEvents_MouseUpEvent</summary>
    public delegate void _DRadioButtonEvents_MouseUpEventHandler(object sender, AxXtremeSuiteControls._DRadioButtonEvents_MouseUpEvent e);
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DRadioButtonEvents_OLEDragDropEvent</summary>
    public delegate void _DRadioButtonEvents_OLEDragDropEventHandler(object sender, AxXtremeSuiteControls._DRadioButtonEvents_OLEDragDropEvent e);
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DRadioButtonEvents_OLEDragOverEvent</summary>
    public delegate void _DRadioButtonEvents_OLEDragOverEventHandler(object sender, AxXtremeSuiteControls._DRadioButtonEvents_OLEDragOverEvent e);
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DResizerEvents_MouseDownEvent</summary>
    public delegate void _DResizerEvents_MouseDownEventHandler(object sender, AxXtremeSuiteControls._DResizerEvents_MouseDownEvent e);
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DResizerEvents_MouseMoveEvent</summary>
    public delegate void _DResizerEvents_MouseMoveEventHandler(object sender, AxXtremeSuiteControls._DResizerEvents_MouseMoveEvent e);
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DResizerEvents_MouseUpEvent</summary>
    public delegate void _DResizerEvents_MouseUpEventHandler(object sender, AxXtremeSuiteControls._DResizerEvents_MouseUpEvent e);
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DResizerEvents_MouseWheelEvent</summary>
    public delegate void _DResizerEvents_MouseWheelEventHandler(object sender, AxXtremeSuiteControls._DResizerEvents_MouseWheelEvent e);
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DSliderEvents_MouseDownEvent</summary>
    public delegate void _DSliderEvents_MouseDownEventHandler(object sender, AxXtremeSuiteControls._DSliderEvents_MouseDownEvent e);
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DSliderEvents_MouseMoveEvent</summary>
    public delegate void _DSliderEvents_MouseMoveEventHandler(object sender, AxXtremeSuiteControls._DSliderEvents_MouseMoveEvent e);
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DSliderEvents_MouseUpEvent</summary>
    public delegate void _DSliderEvents_MouseUpEventHandler(object sender, AxXtremeSuiteControls._DSliderEvents_MouseUpEvent e);
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DTabControlEvents_BeforeItemClickEvent</summary>
    public delegate void _DTabControlEvents_BeforeItemClickEventHandler(object sender, AxXtremeSuiteControls._DTabControlEvents_BeforeItemClickEvent e);
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DTabControlEvents_MouseMoveEvent</summary>
    public delegate void _DTabControlEvents_MouseMoveEventHandler(object sender, AxXtremeSuiteControls._DTabControlEvents_MouseMoveEvent e);
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DTabControlEvents_MouseUpEvent</summary>
    public delegate void _DTabControlEvents_MouseUpEventHandler(object sender, AxXtremeSuiteControls._DTabControlEvents_MouseUpEvent e);
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DTabControlEvents_NavigateButtonClickEvent</summary>
    public delegate void _DTabControlEvents_NavigateButtonClickEventHandler(object sender, AxXtremeSuiteControls._DTabControlEvents_NavigateButtonClickEvent e);
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DTabControlEvents_OLEDragDropEvent</summary>
    public delegate void _DTabControlEvents_OLEDragDropEventHandler(object sender, AxXtremeSuiteControls._DTabControlEvents_OLEDragDropEvent e);
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DTabControlEvents_OLEDragOverEvent</summary>
    public delegate void _DTabControlEvents_OLEDragOverEventHandler(object sender, AxXtremeSuiteControls._DTabControlEvents_OLEDragOverEvent e);
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DTabControlEvents_SelectedChangedEvent</summary>
    public delegate void _DTabControlEvents_SelectedChangedEventHandler(object sender, AxXtremeSuiteControls._DTabControlEvents_SelectedChangedEvent e);
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DTabControlPageEvents_MouseDownEvent</summary>
    public delegate void _DTabControlPageEvents_MouseDownEventHandler(object sender, AxXtremeSuiteControls._DTabControlPageEvents_MouseDownEvent e);
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DTabControlPageEvents_MouseUpEvent</summary>
    public delegate void _DTabControlPageEvents_MouseUpEventHandler(object sender, AxXtremeSuiteControls._DTabControlPageEvents_MouseUpEvent e);
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DTabControlPageEvents_OLEDragDropEvent</summary>
    public delegate void _DTabControlPageEvents_OLEDragDropEventHandler(object sender, AxXtremeSuiteControls._DTabControlPageEvents_OLEDragDropEvent e);
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DTabControlPageEvents_OLEDragOverEvent</summary>
    public delegate void _DTabControlPageEvents_OLEDragOverEventHandler(object sender, AxXtremeSuiteControls._DTabControlPageEvents_OLEDragOverEvent e);
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DTaskDialogEvents_ButtonClickedEvent</summary>
    public delegate void _DTaskDialogEvents_ButtonClickedEventHandler(object sender, AxXtremeSuiteControls._DTaskDialogEvents_ButtonClickedEvent e);
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DTaskDialogEvents_ExpandButtonClickedEvent</summary>
    public delegate void _DTaskDialogEvents_ExpandButtonClickedEventHandler(object sender, AxXtremeSuiteControls._DTaskDialogEvents_ExpandButtonClickedEvent e);
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DTaskDialogEvents_HyperlinkClickedEvent</summary>
    public delegate void _DTaskDialogEvents_HyperlinkClickedEventHandler(object sender, AxXtremeSuiteControls._DTaskDialogEvents_HyperlinkClickedEvent e);
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DTaskDialogEvents_RadioButtonClickedEvent</summary>
    public delegate void _DTaskDialogEvents_RadioButtonClickedEventHandler(object sender, AxXtremeSuiteControls._DTaskDialogEvents_RadioButtonClickedEvent e);
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DTaskDialogEvents_TimerEvent</summary>
    public delegate void _DTaskDialogEvents_TimerEventHandler(object sender, AxXtremeSuiteControls._DTaskDialogEvents_TimerEvent e);
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DTaskDialogEvents_VerificationClickedEvent</summary>
    public delegate void _DTaskDialogEvents_VerificationClickedEventHandler(object sender, AxXtremeSuiteControls._DTaskDialogEvents_VerificationClickedEvent e);
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DTrayIconEvents_MouseDownEvent</summary>
    public delegate void _DTrayIconEvents_MouseDownEventHandler(object sender, AxXtremeSuiteControls._DTrayIconEvents_MouseDownEvent e);
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DTrayIconEvents_MouseUpEvent</summary>
    public delegate void _DTrayIconEvents_MouseUpEventHandler(object sender, AxXtremeSuiteControls._DTrayIconEvents_MouseUpEvent e);
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DTreeViewEvents_AfterLabelEditEvent</summary>
    public delegate void _DTreeViewEvents_AfterLabelEditEventHandler(object sender, AxXtremeSuiteControls._DTreeViewEvents_AfterLabelEditEvent e);
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DTreeViewEvents_BeforeLabelEditEvent</summary>
    public delegate void _DTreeViewEvents_BeforeLabelEditEventHandler(object sender, AxXtremeSuiteControls._DTreeViewEvents_BeforeLabelEditEvent e);
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DTreeViewEvents_CollapseEvent</summary>
    public delegate void _DTreeViewEvents_CollapseEventHandler(object sender, AxXtremeSuiteControls._DTreeViewEvents_CollapseEvent e);
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DTreeViewEvents_ExpandEvent</summary>
    public delegate void _DTreeViewEvents_ExpandEventHandler(object sender, AxXtremeSuiteControls._DTreeViewEvents_ExpandEvent e);
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DTreeViewEvents_KeyDownEvent</summary>
    public delegate void _DTreeViewEvents_KeyDownEventHandler(object sender, AxXtremeSuiteControls._DTreeViewEvents_KeyDownEvent e);
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DTreeViewEvents_KeyPressEvent</summary>
    public delegate void _DTreeViewEvents_KeyPressEventHandler(object sender, AxXtremeSuiteControls._DTreeViewEvents_KeyPressEvent e);
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DTreeViewEvents_KeyUpEvent</summary>
    public delegate void _DTreeViewEvents_KeyUpEventHandler(object sender, AxXtremeSuiteControls._DTreeViewEvents_KeyUpEvent e);
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DTreeViewEvents_MouseDownEvent</summary>
    public delegate void _DTreeViewEvents_MouseDownEventHandler(object sender, AxXtremeSuiteControls._DTreeViewEvents_MouseDownEvent e);
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DTreeViewEvents_MouseMoveEvent</summary>
    public delegate void _DTreeViewEvents_MouseMoveEventHandler(object sender, AxXtremeSuiteControls._DTreeViewEvents_MouseMoveEvent e);
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DTreeViewEvents_MouseUpEvent</summary>
    public delegate void _DTreeViewEvents_MouseUpEventHandler(object sender, AxXtremeSuiteControls._DTreeViewEvents_MouseUpEvent e);
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DTreeViewEvents_NodeCheckEvent</summary>
    public delegate void _DTreeViewEvents_NodeCheckEventHandler(object sender, AxXtremeSuiteControls._DTreeViewEvents_NodeCheckEvent e);
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DTreeViewEvents_NodeClickEvent</summary>
    public delegate void _DTreeViewEvents_NodeClickEventHandler(object sender, AxXtremeSuiteControls._DTreeViewEvents_NodeClickEvent e);
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DTreeViewEvents_OLECompleteDragEvent</summary>
    public delegate void _DTreeViewEvents_OLECompleteDragEventHandler(object sender, AxXtremeSuiteControls._DTreeViewEvents_OLECompleteDragEvent e);
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DTreeViewEvents_OLEDragDropEvent</summary>
    public delegate void _DTreeViewEvents_OLEDragDropEventHandler(object sender, AxXtremeSuiteControls._DTreeViewEvents_OLEDragDropEvent e);
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DTreeViewEvents_OLEDragOverEvent</summary>
    public delegate void _DTreeViewEvents_OLEDragOverEventHandler(object sender, AxXtremeSuiteControls._DTreeViewEvents_OLEDragOverEvent e);
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DTreeViewEvents_OLEStartDragEvent</summary>
    public delegate void _DTreeViewEvents_OLEStartDragEventHandler(object sender, AxXtremeSuiteControls._DTreeViewEvents_OLEStartDragEvent e);
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DWebBrowserEvents_BeforeNavigate2Event</summary>
    public delegate void _DWebBrowserEvents_BeforeNavigate2EventHandler(object sender, AxXtremeSuiteControls._DWebBrowserEvents_BeforeNavigate2Event e);
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DWebBrowserEvents_CommandStateChangeEvent</summary>
    public delegate void _DWebBrowserEvents_CommandStateChangeEventHandler(object sender, AxXtremeSuiteControls._DWebBrowserEvents_CommandStateChangeEvent e);
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DWebBrowserEvents_DocumentCompleteEvent</summary>
    public delegate void _DWebBrowserEvents_DocumentCompleteEventHandler(object sender, AxXtremeSuiteControls._DWebBrowserEvents_DocumentCompleteEvent e);
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DWebBrowserEvents_NavigateComplete2Event</summary>
    public delegate void _DWebBrowserEvents_NavigateComplete2EventHandler(object sender, AxXtremeSuiteControls._DWebBrowserEvents_NavigateComplete2Event e);
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DWebBrowserEvents_NavigateErrorEvent</summary>
    public delegate void _DWebBrowserEvents_NavigateErrorEventHandler(object sender, AxXtremeSuiteControls._DWebBrowserEvents_NavigateErrorEvent e);
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DWebBrowserEvents_NewWindow2Event</summary>
    public delegate void _DWebBrowserEvents_NewWindow2EventHandler(object sender, AxXtremeSuiteControls._DWebBrowserEvents_NewWindow2Event e);
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DWebBrowserEvents_ProgressChangeEvent</summary>
    public delegate void _DWebBrowserEvents_ProgressChangeEventHandler(object sender, AxXtremeSuiteControls._DWebBrowserEvents_ProgressChangeEvent e);
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DWebBrowserEvents_PropertyChangeEvent</summary>
    public delegate void _DWebBrowserEvents_PropertyChangeEventHandler(object sender, AxXtremeSuiteControls._DWebBrowserEvents_PropertyChangeEvent e);
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DWebBrowserEvents_SetSecureLockIconEvent</summary>
    public delegate void _DWebBrowserEvents_SetSecureLockIconEventHandler(object sender, AxXtremeSuiteControls._DWebBrowserEvents_SetSecureLockIconEvent e);
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DWebBrowserEvents_StatusTextChangeEvent</summary>
    public delegate void _DWebBrowserEvents_StatusTextChangeEventHandler(object sender, AxXtremeSuiteControls._DWebBrowserEvents_StatusTextChangeEvent e);
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DWebBrowserEvents_TitleChangeEvent</summary>
    public delegate void _DWebBrowserEvents_TitleChangeEventHandler(object sender, AxXtremeSuiteControls._DWebBrowserEvents_TitleChangeEvent e);
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DWebBrowserEvents_WindowClosingEvent</summary>
    public delegate void _DWebBrowserEvents_WindowClosingEventHandler(object sender, AxXtremeSuiteControls._DWebBrowserEvents_WindowClosingEvent e);
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DWebBrowserEvents_WindowSetHeightEvent</summary>
    public delegate void _DWebBrowserEvents_WindowSetHeightEventHandler(object sender, AxXtremeSuiteControls._DWebBrowserEvents_WindowSetHeightEvent e);
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DWebBrowserEvents_WindowSetLeftEvent</summary>
    public delegate void _DWebBrowserEvents_WindowSetLeftEventHandler(object sender, AxXtremeSuiteControls._DWebBrowserEvents_WindowSetLeftEvent e);
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DWebBrowserEvents_WindowSetResizableEvent</summary>
    public delegate void _DWebBrowserEvents_WindowSetResizableEventHandler(object sender, AxXtremeSuiteControls._DWebBrowserEvents_WindowSetResizableEvent e);
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DWebBrowserEvents_WindowSetTopEvent</summary>
    public delegate void _DWebBrowserEvents_WindowSetTopEventHandler(object sender, AxXtremeSuiteControls._DWebBrowserEvents_WindowSetTopEvent e);
    
    /// <summary>
    ///Documentation for the AxXtremeSuiteControls._DWebBrowserEvents_WindowSetWidthEvent</summary>
    public delegate void _DWebBrowserEvents_WindowSetWidthEventHandler(object sender, AxXtremeSuiteControls._DWebBrowserEvents_WindowSetWidthEvent e);
}
