using Maestro.Application.Drawing;

namespace Maestro.Application.Drawing
{
    public sealed partial class ImageManager
    {
        public enum Icons
        {
            Menu_EventError = Images.Error,
            Menu_EventWarning = Images.Warning,
            Menu_EventInformation = Images.Information
        }
    }
}

namespace Maestro.Application
{
    // Names the panes give ImageManager's images.
    public enum ComputerIcon
    {
        Server = ImageManager.Images.Computer
    }

    public enum Icons
    {
        Delete = ImageManager.Images.Delete,
        Hardware = ImageManager.Images.Hardware,
        Media = ImageManager.Images.Media,
        InventoryItem_PigmentCategory = ImageManager.Images.Pigment
    }

    public static class ImageIndex
    {
        public const int PrinterReady = ImageManager.Images.PrinterReady;
        public const int PrinterWarning = ImageManager.Images.PrinterWarning;
        public const int PrinterError = ImageManager.Images.PrinterError;
    }

    public static class MenuImageIndex
    {
        public const int Delete = ImageManager.Images.Delete;
        public const int Manage = ImageManager.Images.ManageComputer;
        public const int RemoteDesktop = ImageManager.Images.RemoteDesktop;
        public const int WindowsExplorer = ImageManager.Images.PrintersFolder;
    }
}

namespace Maestro.Application.Menus
{
    public static class MenuImageIndex
    {
        public const int ComputerInfo = ImageManager.Images.Computer;
        public const int PrinterInfo = ImageManager.Images.Printer;
        public const int JobInfo = ImageManager.Images.Job;
        public const int EventInfo = ImageManager.Images.Events;
        public const int InventoryInfo = ImageManager.Images.Inventory;
    }
}
