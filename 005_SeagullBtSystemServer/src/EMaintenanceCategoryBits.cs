/*
 * Assigns each maintenance category a sequential integer from 0 to 9, then AllCategories is 10 and
 * Max is 11.
 */
namespace Seagull.BtSystem.Server
{
    internal enum EMaintenanceCategoryBits : int
    {
        BtMessages = 0,
        BtLabelImages = 1,
        BtLabelData = 2,
        BtPrintJobs = 3,
        BtFormatBlobs = 4,
        BtFormats = 5,
        AppMessages = 6,
        PmPrinterEvents = 7,
        PmInventoryEvents = 8,
        ScSecurityEvents = 9,
        AllCategories = 10,
        Max = 11
    }
}
