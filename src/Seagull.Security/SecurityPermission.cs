using System;
using System.Collections.Generic;

namespace Seagull.Security
{
    public enum SecurityApplication
    {
        BatchMaker,
        DB_SETUP,
        XmlDataServer,
        Setup,
        Librarian,
        LibrarianFileState,
        Legacy_RemoteDesktop,
        MaestroPrinting
    }

    // Grouped by application, in the order SecurityPermissions maps them.
    public enum SecurityPermission
    {
        ExecuteBatchMakerApplication,
        ExecuteAdministrationPlan,
        PrintBatchFromBatchMaker,
        DB_SETUP,
        DBAdminister,
        DeviceAdministration,
        AddFiles,
        Admin,
        CreateFolder,
        ImportantManage,
        ModifyFolder,
        Spire_Main,
        ActiveJobsMove,
        CanUseMoveJobs,
        CreateInventoryItem,
        InventoryItemAssociationAdd,
        ManageInventory,
        ManageStoreroom,
        ReceiveInventory,
        SubmitJob,
        AccessControlSetupUser,
        Action_Modify_Resource_Inventory,
        ManageComputers
    }

    /// <summary>
    /// The application each static permission belongs to, and the permissions of each application.
    /// </summary>
    public static class SecurityPermissions
    {
        public static readonly Dictionary<SecurityPermission, SecurityApplication> PermissionMap = new Dictionary<SecurityPermission, SecurityApplication>();
        public static readonly Dictionary<SecurityApplication, List<SecurityPermission>> ApplicationMap = new Dictionary<SecurityApplication, List<SecurityPermission>>();

        static SecurityPermissions()
        {
            foreach (SecurityApplication application in Enum.GetValues(typeof(SecurityApplication)))
                ApplicationMap[application] = new List<SecurityPermission>();
            foreach (SecurityPermission permission in Enum.GetValues(typeof(SecurityPermission)))
            {
                SecurityApplication application;
                if (permission <= SecurityPermission.PrintBatchFromBatchMaker)
                    application = SecurityApplication.BatchMaker;
                else if (permission == SecurityPermission.DB_SETUP)
                    application = SecurityApplication.DB_SETUP;
                else if (permission == SecurityPermission.DBAdminister)
                    application = SecurityApplication.XmlDataServer;
                else if (permission == SecurityPermission.DeviceAdministration)
                    application = SecurityApplication.Setup;
                else if (permission <= SecurityPermission.ModifyFolder)
                    application = SecurityApplication.Librarian;
                else if (permission == SecurityPermission.Spire_Main)
                    application = SecurityApplication.Legacy_RemoteDesktop;
                else
                    application = SecurityApplication.MaestroPrinting;
                PermissionMap[permission] = application;
                ApplicationMap[application].Add(permission);
            }
        }
    }
}
