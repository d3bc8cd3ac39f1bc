namespace Seagull.BtSystem.Server {
using System.Xml.Serialization;


/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class RequestCommandPrint {
    
    private FormatType formatField;
    
    private MediaHandlingType mediaHandlingField;
    
    private LicenseServerType licenseServerField;
    
    private RecordSetType recordSetField;
    
    private QueryPromptType queryPromptField;
    
    private NamedSubStringType namedSubStringField;
    
    private PrintSetupFullType printSetupField;
    
    private bool waitForJobToCompleteField;
    
    private bool waitForJobToCompleteFieldSpecified;
    
    private string timeoutField;
    
    private string jobNameField;
    
    private bool returnPrintDataField;
    
    private bool returnPrintDataFieldSpecified;

    private bool returnChecksumField;

    public RequestCommandPrint() {
        this.returnChecksumField = false;
    }

    /// <remarks/>
    public FormatType Format {
        get {
            return this.formatField;
        }
        set {
            this.formatField = value;
        }
    }
    
    /// <remarks/>
    public MediaHandlingType MediaHandling {
        get {
            return this.mediaHandlingField;
        }
        set {
            this.mediaHandlingField = value;
        }
    }
    
    /// <remarks/>
    public LicenseServerType LicenseServer {
        get {
            return this.licenseServerField;
        }
        set {
            this.licenseServerField = value;
        }
    }
    
    /// <remarks/>
    public RecordSetType RecordSet {
        get {
            return this.recordSetField;
        }
        set {
            this.recordSetField = value;
        }
    }
    
    /// <remarks/>
    public QueryPromptType QueryPrompt {
        get {
            return this.queryPromptField;
        }
        set {
            this.queryPromptField = value;
        }
    }
    
    /// <remarks/>
    public NamedSubStringType NamedSubString {
        get {
            return this.namedSubStringField;
        }
        set {
            this.namedSubStringField = value;
        }
    }
    
    /// <remarks/>
    public PrintSetupFullType PrintSetup {
        get {
            return this.printSetupField;
        }
        set {
            this.printSetupField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public bool WaitForJobToComplete {
        get {
            return this.waitForJobToCompleteField;
        }
        set {
            this.waitForJobToCompleteField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool WaitForJobToCompleteSpecified {
        get {
            return this.waitForJobToCompleteFieldSpecified;
        }
        set {
            this.waitForJobToCompleteFieldSpecified = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="positiveInteger")]
    public string Timeout {
        get {
            return this.timeoutField;
        }
        set {
            this.timeoutField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string JobName {
        get {
            return this.jobNameField;
        }
        set {
            this.jobNameField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public bool ReturnPrintData {
        get {
            return this.returnPrintDataField;
        }
        set {
            this.returnPrintDataField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool ReturnPrintDataSpecified {
        get {
            return this.returnPrintDataFieldSpecified;
        }
        set {
            this.returnPrintDataFieldSpecified = value;
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    [System.ComponentModel.DefaultValueAttribute(false)]
    public bool ReturnChecksum {
        get {
            return this.returnChecksumField;
        }
        set {
            this.returnChecksumField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class FormatType {
    
    private bool closeAtEndOfJobField;
    
    private bool closeAtEndOfJobFieldSpecified;
    
    private bool saveAtEndOfJobField;
    
    private bool saveAtEndOfJobFieldSpecified;
    
    private string valueField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public bool CloseAtEndOfJob {
        get {
            return this.closeAtEndOfJobField;
        }
        set {
            this.closeAtEndOfJobField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool CloseAtEndOfJobSpecified {
        get {
            return this.closeAtEndOfJobFieldSpecified;
        }
        set {
            this.closeAtEndOfJobFieldSpecified = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public bool SaveAtEndOfJob {
        get {
            return this.saveAtEndOfJobField;
        }
        set {
            this.saveAtEndOfJobField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool SaveAtEndOfJobSpecified {
        get {
            return this.saveAtEndOfJobFieldSpecified;
        }
        set {
            this.saveAtEndOfJobFieldSpecified = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTextAttribute()]
    public string Value {
        get {
            return this.valueField;
        }
        set {
            this.valueField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
[System.SerializableAttribute()]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class PrintSetupBasicType {
    
    private string printerField;
    
    private string paperTrayField;
    
    /// <remarks/>
    public string Printer {
        get {
            return this.printerField;
        }
        set {
            this.printerField = value;
        }
    }
    
    /// <remarks/>
    public string PaperTray {
        get {
            return this.paperTrayField;
        }
        set {
            this.paperTrayField = value;
        }
    }
}

}
