using System;

namespace Maestro.Application
{
    /// <summary>
    /// JobStatus.StatusFlags as the service reports them.
    /// </summary>
    [Flags]
    public enum JobStatusFlags : uint
    {
        Cancelled = 0x1,
        Sent = 0x2,
        Paused = 0x4,
        Verified = 0x8,
        Error = 0x10,
        Spooling = 0x20,
        Sending = 0x80,
        Restarted = 0x800
    }

    /// <summary>
    /// ItemDefinition.Category and ItemType.Category values.
    /// </summary>
    public enum ItemCategory
    {
        Media,
        Pigment,
        Hardware
    }

    public static class EventMessages
    {
        public enum EventMessage
        {
            InventoryReceived = Messages.Inventory.ItemReceived,
            ResourceRemoved = Messages.Inventory.ItemUnloaded
        }
    }
}

namespace Maestro.FileSystem
{
    public static class NotifyEvent
    {
        public const int InventoryItemReceived = Messages.Inventory.ItemReceived;
    }
}
