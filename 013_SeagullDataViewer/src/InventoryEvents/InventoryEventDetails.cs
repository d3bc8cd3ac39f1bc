/*
 * Shows one inventory event as a two-column list of captions and values, in a control that fills
 * its container. The plugin calls ClearSync and then Populate when the focused event changes, and
 * both methods re-run themselves on the UI thread through Invoke when called from another thread.
 * Populate turns the event's id fields into names by looking up related objects in the event's own
 * session. Add turns each field key into a localized caption from this control's resources, or
 * uses the key itself when no caption is found.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Xpo;
using Seagull.BtSystem.DevExpressUtil;
using Seagull.DataViewer.DataAccess;

namespace Seagull.DataViewer.InventoryEvents
{
    /// <summary>
    /// The details pane of the inventory events: each field of the selected event, with the names of
    /// the computer, user, item and strings it refers to.
    /// </summary>
    internal class InventoryEventDetails : DevExpress.XtraEditors.XtraUserControl
    {
        private readonly InventoryEventsPlugin m_plugin;
        private ListView m_fields;
        private ColumnHeader m_nameColumn;
        private ColumnHeader m_valueColumn;
        /// <summary>
        /// Created in InitializeComponent and used again by Add for every row, so it has to exist
        /// before Populate runs.
        /// </summary>
        private ComponentResourceManager m_resources;

        internal InventoryEventDetails(InventoryEventsPlugin plugin)
        {
            m_plugin = plugin;
            InitializeComponent();
            // Set after InitializeComponent so that the pane fills whatever container the host
            // puts it in.
            Dock = DockStyle.Fill;
        }

        /// <summary>
        /// The column captions come from the resources under "m_nameColumn" and "m_valueColumn".
        /// The widths of 160 and 400 are assigned after ApplyResources, so they replace any width
        /// that the resources give.
        /// </summary>
        private void InitializeComponent()
        {
            m_resources = new ComponentResourceManager(typeof(InventoryEventDetails));
            this.m_fields = new ListView();
            this.m_nameColumn = new ColumnHeader();
            this.m_valueColumn = new ColumnHeader();
            this.SuspendLayout();
            this.m_fields.Columns.AddRange(new ColumnHeader[] { this.m_nameColumn, this.m_valueColumn });
            this.m_fields.Dock = DockStyle.Fill;
            this.m_fields.FullRowSelect = true;
            this.m_fields.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.m_fields.Name = "m_fields";
            this.m_fields.View = View.Details;
            m_resources.ApplyResources(this.m_nameColumn, "m_nameColumn");
            this.m_nameColumn.Width = 160;
            m_resources.ApplyResources(this.m_valueColumn, "m_valueColumn");
            this.m_valueColumn.Width = 400;
            this.Controls.Add(this.m_fields);
            this.Name = "InventoryEventDetails";
            this.ResumeLayout(false);
        }

        internal void ClearSync()
        {
            // Invoke blocks the calling thread until the UI thread has cleared the list.
            if (InvokeRequired)
                Invoke(new MethodInvoker(ClearSync));
            else
                m_fields.Items.Clear();
        }

        /// <summary>
        /// Shows the event's fields; nothing for no event. The names are read from the database.
        /// </summary>
        internal void Populate(InventoryEvent inventoryEvent)
        {
            if (InvokeRequired)
            {
                // Runs this method again on the UI thread with the same event, and the return
                // stops the current call from filling the list a second time.
                Invoke(new Action<InventoryEvent>(Populate), inventoryEvent);
                return;
            }
            // The list is cleared before the null check, so passing null leaves it empty.
            m_fields.Items.Clear();
            if (inventoryEvent == null)
                return;
            // If any lookup or conversion throws, filling stops with no message, and the rows
            // already added stay in the list.
            try
            {
                Session session = inventoryEvent.Session;
                // The stored value is read as ticks; "G" formats it as a short date and a long
                // time in the current culture.
                Add("Time", new DateTime(inventoryEvent.DateTime).ToString("G"));
                // When a lookup gives null, the ?. passes null on and Add shows an empty value for
                // that row.
                Add("Severity", session.GetObjectByKey<StringResourcesSeverity>(inventoryEvent.SeverityStringID)?.Localized);
                Add("Category", session.GetObjectByKey<StringResourcesCategory>(inventoryEvent.CategoryStringID)?.Localized);
                Add("Message", inventoryEvent.Text);
                Add("Description", session.GetObjectByKey<InventoryItemString>(inventoryEvent.DescriptionId)?.Text);
                Add("PartNumber", session.GetObjectByKey<InventoryItemString>(inventoryEvent.PartNumberId)?.Text);
                Add("Type", session.GetObjectByKey<InventoryItemString>(inventoryEvent.TypeId)?.Text);
                Add("QuantityDelta", inventoryEvent.QuantityDelta.ToString());
                Add("TotalQuantity", inventoryEvent.TotalQuantity.ToString());
                Add("Computer", session.GetObjectByKey<Server>(inventoryEvent.ComputerId)?.Name);
                Add("User", session.GetObjectByKey<User>(inventoryEvent.UserId)?.Name);
            }
            catch (Exception)
            {
            }
        }

        private void Add(string field, string value)
        {
            // For example, Add("Time", v) looks up the resource "FieldTime"; if it is missing, the
            // caption is "Time". A null value is shown as "".
            m_fields.Items.Add(new ListViewItem(new[] { m_resources.GetString("Field" + field) ?? field, value ?? "" }));
        }
    }
}
