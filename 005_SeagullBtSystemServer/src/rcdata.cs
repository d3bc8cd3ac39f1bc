namespace Seagull.BtSystem.Server {
  using System.Xml.Serialization;
  
  
  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  public partial class ResponseMessageType {
    
    private string textField = string.Empty;
    
    private string severityField = "Information";
    
    private string categoryField = "Miscellaneous";
    
    private string messageResponseField = "Ignore";
    
    private int idField;
    
    private System.Guid guidField;
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string Severity {
      get {
        return this.severityField;
      }
      set {
        this.severityField = value;
      }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string Category {
      get {
        return this.categoryField;
      }
      set {
        this.categoryField = value;
      }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute("Response")]
    public string MessageResponse {
      get {
        return this.messageResponseField;
      }
      set {
        this.messageResponseField = value;
      }
    }
    
    public string Text {
      get {
        return this.textField;
      }
      set {
        this.textField = value;
      }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public int Id {
      get {
        return this.idField;
      }
      set {
        this.idField = value;
      }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public System.Guid Guid {
      get {
        return this.guidField;
      }
      set {
        this.guidField = value;
      }
    }
  }

  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
  public partial class ResponseCommandPrint {
    
    private ResponseMessageType[] messagesField;
    
    private ResponseCommandPrintJobStatus jobStatusElementField;
    
    private ResponseCommandPrintPrintData printDataField;
    
    private ResponseCommandPrintPrinterStatus printerStatusField;
    
    private string jobNameField;
    
    private int idField;
    
    private string jobLastStatusField;
    
    private bool jobCompletedField;
    
    private bool jobCompletedFieldSpecified;
    
    private System.Guid guidField;

    [System.Xml.Serialization.XmlElementAttribute("Message", typeof(ResponseMessageType))]
    public ResponseMessageType[] Messages {
      get {
        return this.messagesField;
      }
      set {
        this.messagesField = value;
      }
    }
    
    [System.Xml.Serialization.XmlElementAttribute("JobStatus", typeof(ResponseCommandPrintJobStatus))]
    public ResponseCommandPrintJobStatus JobStatusElement {
      get {
        return this.jobStatusElementField;
      }
      set {
        this.jobStatusElementField = value;
      }
    }
    
    public ResponseCommandPrintPrintData PrintData {
      get {
        return this.printDataField;
      }
      set {
        this.printDataField = value;
      }
    }
    
    public ResponseCommandPrintPrinterStatus PrinterStatus {
      get {
        return this.printerStatusField;
      }
      set {
        this.printerStatusField = value;
      }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string JobName {
      get {
        return this.jobNameField;
      }
      set {
        this.jobNameField = value;
      }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public int ID {
      get {
        return this.idField;
      }
      set {
        this.idField = value;
      }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string JobLastStatus {
      get {
        return this.jobLastStatusField;
      }
      set {
        this.jobLastStatusField = value;
      }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public bool JobCompleted {
      get {
        return this.jobCompletedField;
      }
      set {
        this.jobCompletedField = value;
      }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool JobCompletedSpecified {
      get {
        return this.jobCompletedFieldSpecified;
      }
      set {
        this.jobCompletedFieldSpecified = value;
      }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public System.Guid GUID {
      get {
        return this.guidField;
      }
      set {
        this.guidField = value;
      }
    }
  }

  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
  public partial class ResponseCommandPrintJobStatus {
    
    private System.DateTime timeJobStartField;
    
    private System.DateTime timeJobQueuedField;
    
    private System.DateTime timeJobCompleteField;
    
    private string textField;
    
    private bool completedField;
    
    private bool completedFieldSpecified;
    
    public System.DateTime TimeJobStart {
      get {
        return this.timeJobStartField;
      }
      set {
        this.timeJobStartField = value;
      }
    }
    
    public System.DateTime TimeJobQueued {
      get {
        return this.timeJobQueuedField;
      }
      set {
        this.timeJobQueuedField = value;
      }
    }
    
    public System.DateTime TimeJobComplete {
      get {
        return this.timeJobCompleteField;
      }
      set {
        this.timeJobCompleteField = value;
      }
    }
    
    public string Text {
      get {
        return this.textField;
      }
      set {
        this.textField = value;
      }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public bool Completed {
      get {
        return this.completedField;
      }
      set {
        this.completedField = value;
      }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool CompletedSpecified {
      get {
        return this.completedFieldSpecified;
      }
      set {
        this.completedFieldSpecified = value;
      }
    }
  }

  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
  public partial class ResponseCommandPrintPrintData {
    
    private ResponseCommandPrintPrintDataSummary summaryField;
    
    private PagesType pagesField;
    
    public ResponseCommandPrintPrintDataSummary Summary {
      get {
        return this.summaryField;
      }
      set {
        this.summaryField = value;
      }
    }
    
    public PagesType Pages {
      get {
        return this.pagesField;
      }
      set {
        this.pagesField = value;
      }
    }
  }

  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
  public partial class ResponseCommandPrintPrintDataSummary {

    private string commandLineField = string.Empty;

    private string formatNameField = string.Empty;
    
    private System.Guid formatGuidField;
    
    private string formatLastModifiedField;
    
    private bool sendFormatField;
    
    private bool sendFormatFieldSpecified;
    
    private int numberSerializedLabelsField;
    
    private int numberIdenticalCopiesField;

    private string printerField = string.Empty;
    
    private string printerModelField = string.Empty;

    private string printerPortField = string.Empty;

    private string printerHostField = string.Empty;

    private string printerCommentField = string.Empty;

    private System.DateTime dateField;
    
    private int labelWidthField;
    
    private int labelHeightField;
    
    private short pageRowsField;
    
    private short pageColumnsField;
    
    private int totalLabelsField;
    
    private int totalPagesField;
    
    private FormatChecksumType formatChecksumField = new FormatChecksumType();

    private PerformanceType performanceOptionsField;

    private PrintSetupOptionsType printSetupOptionsField;

    private ObjectPrintMethodType objectPrintMethodField;

    private MediaHandlingType mediaHandlingField;

    private LicenseServerCheckType licenseServerCheckField;

    public string CommandLine {
      get {
        return this.commandLineField;
      }
      set {
        this.commandLineField = value;
      }
    }
    
    public string FormatName {
      get {
        return this.formatNameField;
      }
      set {
        this.formatNameField = value;
      }
    }
    
    public System.Guid FormatGUID {
      get {
        return this.formatGuidField;
      }
      set {
        this.formatGuidField = value;
      }
    }
    
    public string FormatLastModified {
      get {
        return this.formatLastModifiedField;
      }
      set {
        this.formatLastModifiedField = value;
      }
    }
    
    public bool SendFormat {
      get {
        return this.sendFormatField;
      }
      set {
        this.sendFormatField = value;
      }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool SendFormatSpecified {
      get {
        return this.sendFormatFieldSpecified;
      }
      set {
        this.sendFormatFieldSpecified = value;
      }
    }
    
    public int NumberSerializedLabels {
      get {
        return this.numberSerializedLabelsField;
      }
      set {
        this.numberSerializedLabelsField = value;
      }
    }
    
    public int NumberIdenticalCopies {
      get {
        return this.numberIdenticalCopiesField;
      }
      set {
        this.numberIdenticalCopiesField = value;
      }
    }
    
    public string Printer {
      get {
        return this.printerField;
      }
      set {
        this.printerField = value;
      }
    }

    public string PrinterModel {
      get {
        return this.printerModelField;
      }
      set {
        this.printerModelField = value;
      }
    }

    public string PrinterHost {
      get {
        return this.printerHostField;
      }
      set {
        this.printerHostField = value;
      }
    }

    public string PrinterPort {
      get {
        return this.printerPortField;
      }
      set {
        this.printerPortField = value;
      }
    }

    public string PrinterComment {
      get {
        return this.printerCommentField;
      }
      set {
        this.printerCommentField = value;
      }
    }

    public System.DateTime Date {
      get {
        return this.dateField;
      }
      set {
        this.dateField = value;
      }
    }
    
    public int LabelWidth {
      get {
        return this.labelWidthField;
      }
      set {
        this.labelWidthField = value;
      }
    }
    
    public int LabelHeight {
      get {
        return this.labelHeightField;
      }
      set {
        this.labelHeightField = value;
      }
    }
    
    public short PageRows {
      get {
        return this.pageRowsField;
      }
      set {
        this.pageRowsField = value;
      }
    }
    
    public short PageColumns {
      get {
        return this.pageColumnsField;
      }
      set {
        this.pageColumnsField = value;
      }
    }
    
    public int TotalLabels {
      get {
        return this.totalLabelsField;
      }
      set {
        this.totalLabelsField = value;
      }
    }
    
    public int TotalPages {
      get {
        return this.totalPagesField;
      }
      set {
        this.totalPagesField = value;
      }
    }
    
    public FormatChecksumType FormatChecksum {
      get {
        return this.formatChecksumField;
      }
      set {
        this.formatChecksumField = value;
      }
    }
    
    public PerformanceType Performance
    {
      get
      {
        return this.performanceOptionsField;
      }
      set
      {
        this.performanceOptionsField = value;
      }
    }

    public PrintSetupOptionsType PrintSetupOptions
    {
      get
      {
        return this.printSetupOptionsField;
      }
      set
      {
        this.printSetupOptionsField = value;
      }
    }

    public ObjectPrintMethodType ObjectPrintMethod
    {
      get
      {
        return this.objectPrintMethodField;
      }
      set
      {
        this.objectPrintMethodField = value;
      }
    }

    public MediaHandlingType MediaHandling
    {
      get
      {
        return this.mediaHandlingField;
      }
      set
      {
        this.mediaHandlingField = value;
      }
    }

    public LicenseServerCheckType LicenseServerCheck
    {
      get
      {
        return this.licenseServerCheckField;
      }
      set
      {
        this.licenseServerCheckField = value;
      }
    }
  }

  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
  public partial class ResponseCommandPrintPrinterStatus {
    
    private string beforeJobSubmitField;
    
    private string whenJobSpooledField;
    
    private string whenJobCompletedField;
    
    public string BeforeJobSubmit {
      get {
        return this.beforeJobSubmitField;
      }
      set {
        this.beforeJobSubmitField = value;
      }
    }
    
    public string WhenJobSpooled {
      get {
        return this.whenJobSpooledField;
      }
      set {
        this.whenJobSpooledField = value;
      }
    }
    
    public string WhenJobCompleted {
      get {
        return this.whenJobCompletedField;
      }
      set {
        this.whenJobCompletedField = value;
      }
    }
  }

  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
  public partial class ResponseCommandReturnChecksum {
    
    private FormatChecksumType formatChecksumField;
    
    private string nameField;
    
    public FormatChecksumType FormatChecksum {
      get {
        return this.formatChecksumField;
      }
      set {
        this.formatChecksumField = value;
      }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string Name {
      get {
        return this.nameField;
      }
      set {
        this.nameField = value;
      }
    }
  }

  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  public partial class PrintSetupOptionsType {
    
    private bool logPrintJobField;
    
    private bool logPrintJobFieldSpecified;
    
    private bool autoPrintAgainField;
    
    private bool autoPrintAgainFieldSpecified;
    
    private bool enablePrinterCodeModifierField;
    
    private bool enablePrinterCodeModifierFieldSpecified;
    
    private bool printToFileField;
    
    private bool printToFileFieldSpecified;
    
    private bool showPrinterCodeField;
    
    private bool showPrinterCodeFieldSpecified;
    
    private bool enablePromptingField;
    
    private bool enablePromptingFieldSpecified;
    
    private bool refreshDatabasesField;
    
    private bool refreshDatabasesFieldSpecified;
    
    public bool LogPrintJob {
      get {
        return this.logPrintJobField;
      }
      set {
        this.logPrintJobField = value;
      }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool LogPrintJobSpecified {
      get {
        return this.logPrintJobFieldSpecified;
      }
      set {
        this.logPrintJobFieldSpecified = value;
      }
    }
    
    public bool AutoPrintAgain {
      get {
        return this.autoPrintAgainField;
      }
      set {
        this.autoPrintAgainField = value;
      }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool AutoPrintAgainSpecified {
      get {
        return this.autoPrintAgainFieldSpecified;
      }
      set {
        this.autoPrintAgainFieldSpecified = value;
      }
    }
    
    public bool EnablePrinterCodeModifier {
      get {
        return this.enablePrinterCodeModifierField;
      }
      set {
        this.enablePrinterCodeModifierField = value;
      }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool EnablePrinterCodeModifierSpecified {
      get {
        return this.enablePrinterCodeModifierFieldSpecified;
      }
      set {
        this.enablePrinterCodeModifierFieldSpecified = value;
      }
    }
    
    public bool PrintToFile {
      get {
        return this.printToFileField;
      }
      set {
        this.printToFileField = value;
      }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool PrintToFileSpecified {
      get {
        return this.printToFileFieldSpecified;
      }
      set {
        this.printToFileFieldSpecified = value;
      }
    }
    
    public bool ShowPrinterCode {
      get {
        return this.showPrinterCodeField;
      }
      set {
        this.showPrinterCodeField = value;
      }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool ShowPrinterCodeSpecified {
      get {
        return this.showPrinterCodeFieldSpecified;
      }
      set {
        this.showPrinterCodeFieldSpecified = value;
      }
    }
    
    public bool EnablePrompting {
      get {
        return this.enablePromptingField;
      }
      set {
        this.enablePromptingField = value;
      }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool EnablePromptingSpecified {
      get {
        return this.enablePromptingFieldSpecified;
      }
      set {
        this.enablePromptingFieldSpecified = value;
      }
    }
    
    public bool RefreshDatabases {
      get {
        return this.refreshDatabasesField;
      }
      set {
        this.refreshDatabasesField = value;
      }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool RefreshDatabasesSpecified {
      get {
        return this.refreshDatabasesFieldSpecified;
      }
      set {
        this.refreshDatabasesFieldSpecified = value;
      }
    }
  }

  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  public partial class ObjectPrintMethodType {
    
    private string trueTypeTextField;
    
    private string unsupported1DBarCodesField;
    
    private string unsupported2DBarCodesField;
    
    private string linesField;
    
    private string boxesField;
    
    private string ellipsesField;
    
    public string TrueTypeText {
      get {
        return this.trueTypeTextField;
      }
      set {
        this.trueTypeTextField = value;
      }
    }
    
    public string Unsupported1DBarCodes {
      get {
        return this.unsupported1DBarCodesField;
      }
      set {
        this.unsupported1DBarCodesField = value;
      }
    }
    
    public string Unsupported2DBarCodes {
      get {
        return this.unsupported2DBarCodesField;
      }
      set {
        this.unsupported2DBarCodesField = value;
      }
    }
    
    public string Lines {
      get {
        return this.linesField;
      }
      set {
        this.linesField = value;
      }
    }
    
    public string Boxes {
      get {
        return this.boxesField;
      }
      set {
        this.boxesField = value;
      }
    }
    
    public string Ellipses {
      get {
        return this.ellipsesField;
      }
      set {
        this.ellipsesField = value;
      }
    }
  }

  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
  [System.SerializableAttribute()]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  public partial class LicenseServerCheckType {
    
    private string addressField;
    
    private int portField;
    
    private bool checkResultField;
    
    private bool checkResultFieldSpecified;
    
    private int timeoutField;
    
    private int retriesField;
    
    private bool asyncCheckField;
    
    private bool asyncCheckFieldSpecified;
    
    private int checkReasonField;
    
    public string Address {
      get {
        return this.addressField;
      }
      set {
        this.addressField = value;
      }
    }
    
    public int Port {
      get {
        return this.portField;
      }
      set {
        this.portField = value;
      }
    }
    
    public bool CheckResult {
      get {
        return this.checkResultField;
      }
      set {
        this.checkResultField = value;
      }
    }
    
    public bool CheckResultSpecified {
      get {
        return this.checkResultFieldSpecified;
      }
      set {
        this.checkResultFieldSpecified = value;
      }
    }
    
    public int Timeout {
      get {
        return this.timeoutField;
      }
      set {
        this.timeoutField = value;
      }
    }
    
    public int Retries {
      get {
        return this.retriesField;
      }
      set {
        this.retriesField = value;
      }
    }
    
    public bool AsyncCheck {
      get {
        return this.asyncCheckField;
      }
      set {
        this.asyncCheckField = value;
      }
    }
    
    public bool AsyncCheckSpecified {
      get {
        return this.asyncCheckFieldSpecified;
      }
      set {
        this.asyncCheckFieldSpecified = value;
      }
    }
    
    public int CheckReason {
      get {
        return this.checkReasonField;
      }
      set {
        this.checkReasonField = value;
      }
    }
  }
}
