namespace Seagull.BtSystem {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public enum PagesTypePageStatus {
        
        /// <remarks/>
        Spooled,
        
        /// <remarks/>
        Printed,
        
        /// <remarks/>
        Failed,
        
        /// <remarks/>
        Unknown,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public enum PagesTypePageMediaHandlingAction {
        
        /// <remarks/>
        Pause,
        
        /// <remarks/>
        WaitForLabelTakenSensor,
        
        /// <remarks/>
        Cut,
        
        /// <remarks/>
        CutAndPause,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    public enum PagesTypePageLabelObjectSubStringType {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Screen Data")]
        ScreenData,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Database Field")]
        DatabaseField,
        
        /// <remarks/>
        Date,
        
        /// <remarks/>
        Time,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Label Object String")]
        LabelObjectString,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Printer Code Template Field")]
        PrinterCodeTemplateField,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Visual Basic Script")]
        VisualBasicScript,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Prompt At Print")]
        PromptAtPrint,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Disk Wizard")]
        DiskWizard,
    }
}
