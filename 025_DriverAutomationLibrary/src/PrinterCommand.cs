/*
 * Lists the printer commands that the Command method takes. They are numbered 1 to 26 with no
 * gaps, even though the literals mix decimal and hex.
 */
namespace DriverAutomationLibrary
{
    /// <summary>
    /// No member has the value 0, so default(PrinterCommand) names no command. Values are sent as
    /// integers, so renumbering a member changes what the COM side receives.
    /// </summary>
    public enum PrinterCommand
    {
        PC_TestStandard = 1,
        PC_TestBlank = 2,
        PC_Cut = 3,
        PC_Feed = 4,
        PC_ManageCache = 5,
        PC_FlushCache = 6,
        PC_Reset = 7,
        PC_FactoryDefaults = 8,
        PC_Calibrate = 9,
        PC_PrintConfiguration = 10,
        PC_ConfigureMemory = 11,
        PC_FormatMemory = 12,
        PC_RFIDOptions = 13,
        PC_StatusMonitoring = 14,
        PC_ReadInformation = 15,
        PC_SendPrinterCommand = 0x10,
        PC_ConfigurePrinter = 0x11,
        PC_TestInternal = 0x12,
        PC_PrintFileList = 0x13,
        PC_PrintFontList = 20,
        PC_PrintFormatList = 0x15,
        PC_PrintGraphicsList = 0x16,
        PC_PrintSupportedFonts = 0x17,
        PC_PrintSupportedBarCodes = 0x18,
        PC_PrintSensorProfile = 0x19,
        PC_SetLabelLength = 0x1a
    }
}
