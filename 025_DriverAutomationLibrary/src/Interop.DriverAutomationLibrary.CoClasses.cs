// Completes the driver automation interop with the coclass interfaces, each with the IID of its
// default interface and naming its class, and the objects that the printers, jobs and filters hand
// out. Those had no trace in this part; their IIDs are new ones and they carry only the members the
// suite uses.
namespace DriverAutomationLibrary
{
    using System;
    using System.Runtime.InteropServices;

    [ComImport, Guid("82A3C122-FC3A-4091-8736-E324336E31A0"), CoClass(typeof(PrinterClass))]
    public interface Printer : IPrinter, _IPrinterEvents_Event
    {
    }

    [ComImport, Guid("C50FB9D8-4DA4-4BC0-B2B3-990193AC1647"), CoClass(typeof(PrintersClass))]
    public interface Printers : IPrinters
    {
    }

    [ComImport, Guid("32E5BC53-E1B0-4616-A538-762316CE6DDE"), CoClass(typeof(PrintServerClass))]
    public interface PrintServer : IPrintServer, _IPrintServerEvents_Event
    {
    }

    [ComImport, Guid("D34FF3FC-2C6B-4095-AD10-35FB4CF450D3"), CoClass(typeof(PrintQueueClass))]
    public interface PrintQueue : IPrintQueue, _IPrintQueueEvents_Event
    {
    }

    [ComImport, Guid("42A97A1B-01E6-460C-AA9E-62888BCF3D17"), CoClass(typeof(PrintJobClass))]
    public interface PrintJob : IPrintJob, _IPrintJobEvents_Event
    {
    }

    [ComImport, Guid("19DA4448-2C74-4F1F-A473-03EC1F35F474"), CoClass(typeof(PrintJobsClass))]
    public interface PrintJobs : IPrintJobs
    {
    }

    [ComImport, Guid("B3F98D94-76CC-4193-B810-A599D827D0A3"), CoClass(typeof(PrinterPortClass))]
    public interface PrinterPort : IPrinterPort
    {
    }

    [ComImport, Guid("BB2B0BD0-882E-4F5C-A50C-0CBCF73823DB"), CoClass(typeof(PrinterConfigurationClass))]
    public interface PrinterConfiguration : IPrinterConfiguration
    {
    }

    [ComImport, Guid("BCC30ED5-687C-4B29-9D92-0378F4C64856"), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface PrinterStatus
    {
        [DispId(1)]
        string Text { get; }
        [DispId(2)]
        int StatusFlags { get; }
    }

    [ComImport, Guid("E6709841-20D1-4A10-9CB5-496234B4D0E1"), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface PrintJobStatus
    {
        [DispId(1)]
        string Text { get; }
        [DispId(2)]
        int StatusFlags { get; }
        [DispId(3)]
        int ErrorCount { get; }
        [DispId(4)]
        int WarningCount { get; }
    }

    [ComImport, Guid("EE03FE8F-DC45-4913-9596-A96D6E1573B8"), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface PrintJobSchedule
    {
        [DispId(1)]
        int Priority { get; }
        [DispId(2)]
        string StartTime { get; }
        [DispId(3)]
        string UntilTime { get; }
    }

    [ComImport, Guid("E09B7AAA-9BD1-4CE1-8DFC-7335378BCE18"), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface PrintersFilter
    {
        [DispId(1)]
        bool Local { get; set; }
        [DispId(2)]
        bool Network { get; set; }
        [DispId(3)]
        bool Shared { get; set; }
    }

    [ComImport, Guid("348D936E-341F-44D5-866E-BA895172149C"), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface PrintJobsFilter
    {
    }

    [ComImport, Guid("007F73BD-0F0B-43F0-ACDB-2953144C8935"), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface QueryCommand
    {
    }

    [ComImport, Guid("D802AB95-9F1A-4850-B7C1-662EC25F1701"), TypeLibType(TypeLibTypeFlags.FDispatchable | TypeLibTypeFlags.FDual)]
    public interface QueryResponse
    {
    }
}
