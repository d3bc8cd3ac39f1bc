namespace Seagull.DataViewer.Maestro.Properties
{
   /// <summary>
   /// Strongly-typed resource class for looking up localized strings.
   /// </summary>
   [System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
   [System.Diagnostics.DebuggerNonUserCode]
   internal class Resources
   {
      private static System.Resources.ResourceManager resourceMan;

      private static System.Globalization.CultureInfo resourceCulture;

      internal Resources()
      {
      }

      /// <summary>
      /// Returns the cached ResourceManager instance used by this class.
      /// </summary>
      [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
      internal static System.Resources.ResourceManager ResourceManager
      {
         get
         {
            if (object.ReferenceEquals(resourceMan, null))
            {
               System.Resources.ResourceManager temp = new System.Resources.ResourceManager("Seagull.DataViewer.Maestro.Properties.Resources", typeof(Resources).Assembly);
               resourceMan = temp;
            }
            return resourceMan;
         }
      }

      /// <summary>
      /// Overrides the current thread's CurrentUICulture property for all
      /// resource lookups using this strongly typed resource class.
      /// </summary>
      [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
      internal static System.Globalization.CultureInfo Culture
      {
         get
         {
            return resourceCulture;
         }
         set
         {
            resourceCulture = value;
         }
      }

      internal static string IDS_ALL_INVENTORY_EVENTS
      {
         get { return ResourceManager.GetString("IDS_ALL_INVENTORY_EVENTS", resourceCulture); }
      }

      internal static string IDS_ALL_PRINT_JOBS
      {
         get { return ResourceManager.GetString("IDS_ALL_PRINT_JOBS", resourceCulture); }
      }

      internal static string IDS_ALL_PRINTER_EVENTS
      {
         get { return ResourceManager.GetString("IDS_ALL_PRINTER_EVENTS", resourceCulture); }
      }

      internal static string IDS_ERROR_EVENTS
      {
         get { return ResourceManager.GetString("IDS_ERROR_EVENTS", resourceCulture); }
      }

      internal static string IDS_EVENTS_BY_CATEGORY
      {
         get { return ResourceManager.GetString("IDS_EVENTS_BY_CATEGORY", resourceCulture); }
      }

      internal static string IDS_EVENTS_BY_COMPUTER_AND_PRINTER
      {
         get { return ResourceManager.GetString("IDS_EVENTS_BY_COMPUTER_AND_PRINTER", resourceCulture); }
      }

      internal static string IDS_EVENTS_BY_ITEM
      {
         get { return ResourceManager.GetString("IDS_EVENTS_BY_ITEM", resourceCulture); }
      }

      internal static string IDS_EVENTS_BY_PRINTER
      {
         get { return ResourceManager.GetString("IDS_EVENTS_BY_PRINTER", resourceCulture); }
      }

      internal static string IDS_EVENTS_BY_TYPE
      {
         get { return ResourceManager.GetString("IDS_EVENTS_BY_TYPE", resourceCulture); }
      }

      internal static string IDS_INFORMATION_EVENTS
      {
         get { return ResourceManager.GetString("IDS_INFORMATION_EVENTS", resourceCulture); }
      }

      internal static string IDS_INVENTORY_EVENTS
      {
         get { return ResourceManager.GetString("IDS_INVENTORY_EVENTS", resourceCulture); }
      }

      internal static string IDS_JOB
      {
         get { return ResourceManager.GetString("IDS_JOB", resourceCulture); }
      }

      internal static string IDS_JOB_EVENTS
      {
         get { return ResourceManager.GetString("IDS_JOB_EVENTS", resourceCulture); }
      }

      internal static string IDS_JOBS_BY_COMPUTER
      {
         get { return ResourceManager.GetString("IDS_JOBS_BY_COMPUTER", resourceCulture); }
      }

      internal static string IDS_JOBS_BY_COMPUTER_AND_PRINTER
      {
         get { return ResourceManager.GetString("IDS_JOBS_BY_COMPUTER_AND_PRINTER", resourceCulture); }
      }

      internal static string IDS_JOBS_BY_PRINTER
      {
         get { return ResourceManager.GetString("IDS_JOBS_BY_PRINTER", resourceCulture); }
      }

      internal static string IDS_JOBS_WITH_ERRORS
      {
         get { return ResourceManager.GetString("IDS_JOBS_WITH_ERRORS", resourceCulture); }
      }

      internal static string IDS_JOBS_WITH_WARNINGS
      {
         get { return ResourceManager.GetString("IDS_JOBS_WITH_WARNINGS", resourceCulture); }
      }

      internal static string IDS_PRINTER_EVENTS
      {
         get { return ResourceManager.GetString("IDS_PRINTER_EVENTS", resourceCulture); }
      }

      internal static string IDS_SELECTED_INVENTORY_EVENTS_DETAILS
      {
         get { return ResourceManager.GetString("IDS_SELECTED_INVENTORY_EVENTS_DETAILS", resourceCulture); }
      }

      internal static string IDS_SELECTED_PRINTER_MAESTRO_JOBS_DETAILS
      {
         get { return ResourceManager.GetString("IDS_SELECTED_PRINTER_MAESTRO_JOBS_DETAILS", resourceCulture); }
      }

      internal static string IDS_WARNING_EVENTS
      {
         get { return ResourceManager.GetString("IDS_WARNING_EVENTS", resourceCulture); }
      }
   }
}
