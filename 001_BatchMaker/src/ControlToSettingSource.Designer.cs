using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace BatchMaker
{
  [GeneratedCode("xsd", "2.0.50727.42")]
  [Serializable()]
  [XmlType(AnonymousType=true)]
  public enum PagesTypePageStatus {
    
    Spooled,
    
    Printed,
    
    Failed,
    
    Unknown,
  }
  
  [GeneratedCode("xsd", "2.0.50727.42")]
  [Serializable()]
  [XmlType(AnonymousType=true)]
  public enum PagesTypePageMediaHandlingAction {
    
    Pause,
    
    WaitForLabelTakenSensor,
    
    Cut,
    
    CutAndPause,
  }
  
  [GeneratedCode("xsd", "2.0.50727.42")]
  [Serializable()]
  [XmlType(AnonymousType=true)]
  public enum PagesTypePageLabelObjectSubStringType {
    
    [XmlEnum("Screen Data")]
    ScreenData,
    
    [XmlEnum("Database Field")]
    DatabaseField,
    
    Date,
    
    Time,
    
    [XmlEnum("Label Object String")]
    LabelObjectString,
    
    [XmlEnum("Printer Code Template Field")]
    PrinterCodeTemplateField,
    
    [XmlEnum("Visual Basic Script")]
    VisualBasicScript,
    
    [XmlEnum("Prompt At Print")]
    PromptAtPrint,
    
    [XmlEnum("Disk Wizard")]
    DiskWizard,
  }
}
