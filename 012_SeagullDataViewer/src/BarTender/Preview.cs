/*
 * Shows the stored or generated image of one printed label from a print job, and lets the user
 * step through that job's labels with a navigator bound to a server-side label collection.
 * Populate binds the navigator to the labels whose PrintJobID matches the submission. Each
 * navigator move runs PopulateFromNavigator, which raises LabelChanged and calls SetLabelPreview.
 * That method records m_currentLabel and arms a one-shot timer, whose thread-pool callback reads
 * the database image or asks PreviewManager for a generated one. Results are marshalled back to
 * the UI thread with Invoke and dropped when their PrintedLabelID no longer matches
 * m_currentLabel. Toolbar buttons, a context menu and key shortcuts copy, save, reprint or refresh
 * the current image.
 */
namespace Seagull.DataViewer.BarTender
{
    using System;
    using System.Globalization;
    using System.ComponentModel;
    using System.Drawing;
    using System.Threading;
    using System.Windows.Forms;

    using Seagull.BtSystem;
    using Seagull.BtSystem.BtStringResources;
    using Seagull.BtSystem.DevExpressUtil;
    using Seagull.BtSystem.PerformanceCounters;
    using Seagull.BtSystem.Support;
    using Seagull.BtSystem.UI;
    using Seagull.DataViewer.DataAccess;
    using Seagull.DataViewer.Properties;
    using static Seagull.DataViewer.Support;

    using DevExpress.Data.Filtering;
    using DevExpress.Xpo;
    using DevExpress.Xpo.Metadata;
    using DevExpress.Xpo.Metadata.Helpers;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraNavBar;

    using Label = Seagull.DataViewer.DataAccess.Label;

    /// <summary>
    /// Implements ILocalizable so that a language change rebuilds the resource-driven layout, the
    /// tooltips, the context menu and the navigator hints.
    /// </summary>
    internal class Preview : DevExpress.XtraEditors.XtraUserControl, ILocalizable
    {
        /// <summary>
        /// Raised by PopulateFromNavigator with the newly selected label, before its image is
        /// requested, and only when its PrintedLabelID differs from the current label's.
        /// </summary>
        public delegate void DelegateLabel(Label label);
        public event DelegateLabel LabelChanged;

        /// <summary>
        /// Signature of PopulateInvoked, used when Populate has to marshal the binding step onto
        /// the UI thread.
        /// </summary>
        public delegate void DelegatePreview(XPServerCollectionSource labels, int printedLabelId);
        /// <summary>
        /// Signature of SetPreviewInvoked, used to hand a cached generated preview from the timer
        /// thread to the UI thread.
        /// </summary>
        public delegate void DelegateLabelPreview(LabelPreview preview, Label label);

        /// <summary>
        /// Delay in milliseconds before the image load starts. SetLabelPreview restarts the
        /// one-shot timer on every selection, so quick navigation loads only the last label. For
        /// example, selecting A and then B 100 ms later moves the due time to 350 ms, and only B is
        /// loaded.
        /// </summary>
        private const int PreviewDelay = 250;

        private Settings m_settings = null;
        /// <summary>
        /// int.MinValue means no submission is bound. Populate compares against this value to
        /// decide whether the navigator source has to be rebuilt.
        /// </summary>
        private int m_submissionId = int.MinValue;
        /// <summary>
        /// Which kind of image is on screen. SetPaneName turns it into the pane caption.
        /// </summary>
        private enum ImageSource
        {
            None = 0,
            Database = 1,
            Generated = 2
        }
        private ImageSource m_imageSource;
        /// <summary>
        /// Produces and caches generated previews. When a requested preview is ready it raises
        /// PreviewReady, possibly on another thread.
        /// </summary>
        private PreviewManager m_previewManager = null;
        /// <summary>
        /// Created in the constructor with no due time, so it fires only after SetLabelPreview
        /// calls Change. Its callback runs on a thread-pool thread.
        /// </summary>
        private System.Threading.Timer m_updateTimer;
        private IViewerPlugin m_plugin = null;
        /// <summary>
        /// The label whose image should be displayed. It is read from the timer and PreviewReady
        /// threads. Results for any other PrintedLabelID are discarded.
        /// </summary>
        private Label m_currentLabel = null;
        /// <summary>
        /// Pane caption, recomputed by SetPaneName whenever Source changes or strings are reloaded.
        /// </summary>
        private string m_previewName = BtStrings.IDS_LABEL_IMAGE; //"Label Image";

        private System.ComponentModel.IContainer components;
        private Seagull.DataViewer.BarTender.PreviewEdit m_image;
        private DevExpress.XtraEditors.DataNavigator m_navigator;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private DevExpress.XtraBars.BarManager barManager;
        private DevExpress.XtraBars.Bar bar1;
        private DevExpress.XtraBars.BarButtonItem barButtonItemCopy;
        private DevExpress.XtraBars.BarButtonItem barButtonItemSave;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.Utils.ImageCollection imageCollection;
        private DevExpress.XtraBars.BarButtonItem barButtonItemPrint;
        private DevExpress.XtraBars.BarButtonItem barButtonItemRefresh;

        /// <summary>
        /// Disposes the designer container, which owns barManager and imageCollection.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Designer layout. Texts and sizes come from the resource file by the names given here.
        /// LocalizeInvoked re-applies the toolTipTitleItemN and toolTipItemN names, so renaming
        /// them breaks relocalization. ImageIndex 0 to 3 on the buttons matches the order in which
        /// the constructor adds images.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Preview));
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem2 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip3 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem3 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem3 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip4 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem4 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem4 = new DevExpress.Utils.ToolTipItem();
            this.m_image = new Seagull.DataViewer.BarTender.PreviewEdit();
            this.m_navigator = new DevExpress.XtraEditors.DataNavigator();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.barButtonItemCopy = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemSave = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemPrint = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemRefresh = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.imageCollection = new DevExpress.Utils.ImageCollection(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.m_image.Properties)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection)).BeginInit();
            this.SuspendLayout();
            // 
            // m_image
            // 
            resources.ApplyResources(this.m_image, "m_image");
            this.m_image.Name = "m_image";
            this.m_image.Properties.Appearance.BackColor = System.Drawing.Color.Gray;
            this.m_image.Properties.Appearance.Options.UseBackColor = true;
            this.m_image.Properties.ReadOnly = true;
            this.m_image.Properties.ShowMenu = false;
            this.m_image.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Squeeze;
            this.m_image.Result = null;
            // 
            // m_navigator
            // 
            this.m_navigator.Buttons.Append.Visible = false;
            this.m_navigator.Buttons.CancelEdit.Visible = false;
            this.m_navigator.Buttons.EndEdit.Visible = false;
            this.m_navigator.Buttons.Remove.Visible = false;
            resources.ApplyResources(this.m_navigator, "m_navigator");
            this.m_navigator.MaximumSize = new System.Drawing.Size(300, 19);
            this.m_navigator.MinimumSize = new System.Drawing.Size(150, 19);
            this.m_navigator.Name = "m_navigator";
            this.m_navigator.ShowToolTips = true;
            this.m_navigator.SizeChanged += new System.EventHandler(this.m_navigator_SizeChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.m_navigator);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.m_image);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // barManager
            // 
            this.barManager.AllowCustomization = false;
            this.barManager.AllowMoveBarOnToolbar = false;
            this.barManager.AllowQuickCustomization = false;
            this.barManager.AllowShowToolbarsPopup = false;
            this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar1});
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.Form = this;
            this.barManager.Images = this.imageCollection;
            this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonItemCopy,
            this.barButtonItemSave,
            this.barButtonItemPrint,
            this.barButtonItemRefresh});
            this.barManager.MaxItemId = 4;
            this.barManager.ShowFullMenusAfterDelay = false;
            this.barManager.ShowShortcutInScreenTips = false;
            this.barManager.UseAltKeyForMenu = false;
            this.barManager.UseF10KeyForMenu = false;
            // 
            // bar1
            // 
            this.bar1.BarName = "Tools";
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 0;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemCopy),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemSave),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemPrint),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemRefresh)});
            this.bar1.OptionsBar.AllowQuickCustomization = false;
            this.bar1.OptionsBar.DisableClose = true;
            this.bar1.OptionsBar.DisableCustomization = true;
            this.bar1.OptionsBar.DrawDragBorder = false;
            this.bar1.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(this.bar1, "bar1");
            // 
            // barButtonItemCopy
            // 
            this.barButtonItemCopy.Id = 0;
            this.barButtonItemCopy.ImageIndex = 0;
            this.barButtonItemCopy.Name = "barButtonItemCopy";
            resources.ApplyResources(toolTipTitleItem1, "toolTipTitleItem1");
            toolTipItem1.LeftIndent = 6;
            resources.ApplyResources(toolTipItem1, "toolTipItem1");
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            this.barButtonItemCopy.SuperTip = superToolTip1;
            this.barButtonItemCopy.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemCopy_ItemClick);
            // 
            // barButtonItemSave
            // 
            this.barButtonItemSave.Id = 1;
            this.barButtonItemSave.ImageIndex = 1;
            this.barButtonItemSave.Name = "barButtonItemSave";
            resources.ApplyResources(toolTipTitleItem2, "toolTipTitleItem2");
            toolTipItem2.LeftIndent = 6;
            resources.ApplyResources(toolTipItem2, "toolTipItem2");
            superToolTip2.Items.Add(toolTipTitleItem2);
            superToolTip2.Items.Add(toolTipItem2);
            this.barButtonItemSave.SuperTip = superToolTip2;
            this.barButtonItemSave.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemSave_ItemClick);
            // 
            // barButtonItemPrint
            // 
            this.barButtonItemPrint.Id = 2;
            this.barButtonItemPrint.ImageIndex = 2;
            this.barButtonItemPrint.Name = "barButtonItemPrint";
            resources.ApplyResources(toolTipTitleItem3, "toolTipTitleItem3");
            toolTipItem3.LeftIndent = 6;
            resources.ApplyResources(toolTipItem3, "toolTipItem3");
            superToolTip3.Items.Add(toolTipTitleItem3);
            superToolTip3.Items.Add(toolTipItem3);
            this.barButtonItemPrint.SuperTip = superToolTip3;
            this.barButtonItemPrint.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemPrint_ItemClick);
            // 
            // barButtonItemRefresh
            // 
            this.barButtonItemRefresh.Id = 3;
            this.barButtonItemRefresh.ImageIndex = 3;
            this.barButtonItemRefresh.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.F5);
            this.barButtonItemRefresh.Name = "barButtonItemRefresh";
            resources.ApplyResources(toolTipTitleItem4, "toolTipTitleItem4");
            toolTipItem4.LeftIndent = 6;
            resources.ApplyResources(toolTipItem4, "toolTipItem4");
            superToolTip4.Items.Add(toolTipTitleItem4);
            superToolTip4.Items.Add(toolTipItem4);
            this.barButtonItemRefresh.SuperTip = superToolTip4;
            this.barButtonItemRefresh.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonItemRefresh_ItemClick);
            // 
            // imageCollection
            // 
            this.imageCollection.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection.ImageStream")));
            // 
            // Preview
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "Preview";
            this.SizeChanged += new System.EventHandler(this.Preview_SizeChanged);
            ((System.ComponentModel.ISupportInitialize)(this.m_image.Properties)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollection)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// The plugin supplies the panel-name refresh and the host control that is told about
        /// minimum-size changes.
        /// </summary>
        internal Preview(IViewerPlugin plugin)
        {
            m_settings = new Settings();
            m_previewManager = new PreviewManager();

            InitializeComponent();

            // m_imageSource already defaults to None, so the Source assignment below does not
            // reach SetPaneName. That matters because SetPaneName calls into m_plugin, which is
            // not assigned yet at this point.
            this.ToolbarEnabled = false; // before Source is set
            this.Source = ImageSource.None;
            m_navigator.Enabled = false;
            this.Dock = DockStyle.Fill;

            m_plugin = plugin;

            m_image.NullText = BtStrings.IDS_LABELIMAGEUNAVAILABLE; //"<Label Image Unavailable>";

            // The images are cleared and re-added in the order Copy, Save, Print, Refresh to match
            // the buttons' ImageIndex values 0 to 3.
            imageCollection.Clear();
            imageCollection.AddImage(Seagull.BtSystem.UI.Properties.Resources.CopyButton);
            imageCollection.AddImage(Seagull.BtSystem.UI.Properties.Resources.SaveButton);
            imageCollection.AddImage(Resources.Print);
            imageCollection.AddImage(Resources.RepeatHS);

            Support.CustomizeSuperTip(barButtonItemCopy.SuperTip);
            Support.CustomizeSuperTip(barButtonItemSave.SuperTip);
            Support.CustomizeSuperTip(barButtonItemPrint.SuperTip);
            Support.CustomizeSuperTip(barButtonItemRefresh.SuperTip);

            m_updateTimer = new System.Threading.Timer(new System.Threading.TimerCallback(UpdateTimer_Tick));

            // LanguageChanging may be raised off the UI thread. Localize marshals it as needed.
            GeneralPreferences.LanguageChanging += new DelegateCulture(this.Localize);

            XpoDbConnection.Instance.SessionChanged += new DelegateXpoDbConnection(Instance_OnSessionChanged);
            m_navigator.PositionChanged += new EventHandler(m_navigator_PositionChanged);
            m_previewManager.PreviewReady += new PreviewReadyEventHandler(m_previewManager_PreviewReady);
            m_image.KeyDown += new KeyEventHandler(m_image_KeyDown);

            // This runs after m_plugin is set because it ends in SetPaneName, which notifies the
            // plugin.
            NonResourceManagerLocalize();
        }

        // connection event handler
        void Instance_OnSessionChanged(XpoDbConnection sender)
        {
            try
            {
                // Only a disconnect clears the view. A new or reconnected session leaves the
                // displayed data untouched until the next Populate.
                if (!sender.Connected)
                {
                    this.ClearSync();
                }
            }
            catch { }
        }

        /// <summary>
        /// The getter reports only the Copy button's state. The setter covers Copy, Save and Print,
        /// while each state method sets Refresh's Enabled on its own.
        /// </summary>
        public bool ToolbarEnabled
        {
            get
            {
                return barButtonItemCopy.Enabled;
            }

            set
            {
                this.barButtonItemCopy.Enabled = value;
                this.barButtonItemSave.Enabled = value;
                this.barButtonItemPrint.Enabled = value;
            }
        }

        public string PreviewName
        {
            get
            {
                return m_previewName;
            }
        }

        /// <summary>
        /// The setter reaches SetPaneName only on an actual change, so repeated assignments of the
        /// same value do not notify the plugin again.
        /// </summary>
        private ImageSource Source
        {
            get
            {
                return m_imageSource;
            }
            
            set
            {
                if (m_imageSource != value)
                {
                    m_imageSource = value;
                    SetPaneName();
                }
            }
        }

        /// <summary>
        /// Builds the caption from the source. For example, Database gives IDS_LABEL_IMAGE followed
        /// by IDS_FROM_DATABASE in parentheses. It then has the plugin refresh panel names on the
        /// UI thread.
        /// </summary>
        private void SetPaneName()
        {
            switch (m_imageSource)
            {
                case ImageSource.None:
                    m_previewName = BtStrings.IDS_LABEL_IMAGE;
                    break;

                case ImageSource.Database:
                    m_previewName = BtStrings.IDS_LABEL_IMAGE + " (" + BtStrings.IDS_FROM_DATABASE + ")";
                    break;

                case ImageSource.Generated:
                    m_previewName = BtStrings.IDS_LABEL_IMAGE + " (" + BtStrings.IDS_GENERATED_PREVIEW + ")";
                    break;

                default:    // shouldn't happen
                    m_previewName = BtStrings.IDS_LABEL_IMAGE;
                    break;
            }
            // Invoke is synchronous, so a worker thread that changes Source waits here until the
            // UI thread has updated the panel names.
            if (this.InvokeRequired)
            {
                base.Invoke(new DelegateUpdate(m_plugin.UpdatePanelNames));
            }
            else
            {
                m_plugin.UpdatePanelNames();
            }
        }

        /// <summary>
        /// Resets only the image and its related state. The navigator binding and the submission
        /// stay as they are.
        /// </summary>
        private void ClearImageSync()
            // Clear just image
        {
            try
            {
                if (this.InvokeRequired)
                {
                    base.Invoke(new DelegateUpdate(ClearImageInvoked));
                }
                else
                {
                    ClearImageInvoked();
                }
            }
            catch {}
        }

        private void ClearImageInvoked()
        {
            try
            {
                m_image.Image = null;
                m_image.Result = null;
                m_image.NullText = BtStrings.IDS_LABELIMAGEUNAVAILABLE; //"<Label Image Unavailable>";
                this.ToolbarEnabled = false;
                // Result was cleared just above, so this line always leaves Refresh disabled in
                // the cleared state.
                barButtonItemRefresh.Enabled = m_image.Result != null;
                this.Source = ImageSource.None;
            }
            catch {}
        }

        /// <summary>
        /// Full reset, callable from any thread. It unbinds the navigator, forgets the submission
        /// and clears the image.
        /// </summary>
        public void ClearSync()
        {
            try
            {
                if (this.InvokeRequired)
                {
                    base.Invoke(new DelegateUpdate(ClearInvoked));
                }
                else
                {
                    ClearInvoked();
                }
            }
            catch {}
        }

        private void ClearInvoked()
        {
            try
            {
                m_navigator.DataSource = null;
                // Resetting to the sentinel makes the next Populate for any real submission, even
                // the same one, rebuild and rebind the source.
                m_submissionId = int.MinValue;
                ClearImageSync();
            }
            catch {}
        }

        private void SetLabelRetrievingSync()
        {
            try
            {
                if (this.InvokeRequired)
                {
                    base.Invoke(new DelegateUpdate(SetLabelRetrievingInvoked));
                }
                else
                {
                    SetLabelRetrievingInvoked();
                }
            }
            catch { }
        }

        /// <summary>
        /// Shows a placeholder while a load is pending. Under GeneratedLabelImage it reads
        /// "generating", and under every other preference it reads "retrieving".
        /// SetLabelGeneratingInvoked is the mirror case, so under SaveAndGenerateLabelImage each of
        /// the two shows its own text.
        /// </summary>
        private void SetLabelRetrievingInvoked()
        {
            try
            {
                m_image.Image = null;
                m_image.Result = null;
                if (GeneralPreferences.LabelImageSource == GeneralPreferences.LabelImageSources.GeneratedLabelImage)
                {
                    m_image.NullText = BtStrings.IDS_PREVIEW_GENERATING; //"<Generating preview ...>";
                }
                else
                {
                    m_image.NullText = BtStrings.IDS_RETRIEVING_LABEL_IMAGE; //"<Retrieving label image ...>";
                }
                this.ToolbarEnabled = false;
                barButtonItemRefresh.Enabled = false;
                this.Source = ImageSource.None;
            }
            catch { }
        }

        private void SetLabelGeneratingSync()
        {
            try
            {
                if (this.InvokeRequired)
                {
                    base.Invoke(new DelegateUpdate(SetLabelGeneratingInvoked));
                }
                else
                {
                    SetLabelGeneratingInvoked();
                }
            }
            catch { }
        }

        /// <summary>
        /// Placeholder used once the stored image turned out to be missing and a preview was
        /// requested. Only DatabaseLabelImage shows the "retrieving" text here.
        /// </summary>
        private void SetLabelGeneratingInvoked()
        {
            try
            {
                m_image.Image = null;
                m_image.Result = null;
                if (GeneralPreferences.LabelImageSource == GeneralPreferences.LabelImageSources.DatabaseLabelImage)
                {
                    m_image.NullText = BtStrings.IDS_RETRIEVING_LABEL_IMAGE; //"<Retrieving label image ...>";
                }
                else
                {
                    m_image.NullText = BtStrings.IDS_PREVIEW_GENERATING; //"<Generating preview ...>";
                }
                this.ToolbarEnabled = false;
                barButtonItemRefresh.Enabled = false;
                this.Source = ImageSource.None;
            }
            catch { }
        }

        /// <summary>
        /// Resolves the label at the navigator's current position after reloading the server
        /// collection, then starts its preview unless it is already the current label. Any
        /// exception, for example from an out-of-range Position, is swallowed and leaves the
        /// display unchanged.
        /// </summary>
        internal void PopulateFromNavigator()
        {
            try
            {
                XPServerCollectionSource source = m_navigator.DataSource as XPServerCollectionSource;
                DxDataHelper.ReloadCollection(source);
                // With no bound source, a count of 0 hides the navigator tooltips.
                if (source == null)
                {
                    SetPageTooltips(0);
                    return;
                }
                System.Collections.IList list = DxDataHelper.GetList(source);
                Label label = list[m_navigator.Position] as Label;
                SetPageTooltips(list.Count);
                // When the list row is not a Label, the fallback fetches up to list.Count labels
                // with the source's fixed filter and no sorting. It then walks them to the same
                // index as the navigator position.
                if (label == null)  // get converted label
                {
                    Session session = XpoDbConnection.Instance.GetSession(true);
                    XPClassInfo ci = ((IXPDictionaryProvider)session.DataLayer).Dictionary.GetClassInfo(typeof(Label));
                    System.Collections.ICollection tmp = session.GetObjects(ci, source.FixedFilterCriteria, new SortingCollection(), list.Count, false, true);
                    int nLabel = 0;
                    foreach (Label label1 in tmp)
                    {
                        if (nLabel == m_navigator.Position)
                        {
                            label = label1;
                            break;
                        }
                        nLabel++;
                    }
                    if (label == null)
                    {
                        this.ClearImageSync();
                        return;
                    }
                }
                // Reselecting the label already shown does nothing, so no duplicate LabelChanged
                // is raised and no reload starts.
                if ((m_currentLabel != null) && (m_currentLabel.PrintedLabelID == label.PrintedLabelID))
                {
                    return;
                }
                if (LabelChanged != null)
                {
                    LabelChanged(label);
                }
                SetLabelPreview(label);
            }
            catch (Exception) 
            {
            }
        }

        /// <summary>
        /// int.MinValue for the label id means no particular label was asked for, so the first
        /// label of the submission is shown.
        /// </summary>
        internal void Populate(int submissionId)
        {
            Populate(submissionId, int.MinValue);
        }

        internal void Populate(int submissionId, int printedLabelId)
        {
            try
            {
                // Returns at once when the requested label is already current, even if the
                // submission differs.
                if ((m_currentLabel != null) && (m_currentLabel.PrintedLabelID == printedLabelId))
                {
                    return;
                }
                // The source is rebuilt only when the submission changes. A call for another label
                // in the same submission only moves the navigator to that label.
                if (m_submissionId != submissionId)
                {
                    m_submissionId = submissionId;
                    XPServerCollectionSource labels = null;
                    // The sentinel submission leaves labels null, which PopulateInvoked turns into
                    // a full clear.
                    if (submissionId != int.MinValue)
                    {
                        CriteriaOperator filter = CriteriaOperator.Parse("[PrintJobID] = ?", submissionId);
                        labels = XpoDbConnection.Instance.CreateServerCollection(typeof(Label), filter);
                    }
                    if (this.InvokeRequired)
                    {
                        base.Invoke(new DelegatePreview(PopulateInvoked), new object[] {labels, printedLabelId });
                    }
                    else
                    {
                        PopulateInvoked(labels, printedLabelId);
                    }
                }
                else if (printedLabelId != int.MinValue)
                {
                    // Same submission with a specific label: only the navigator position moves.
                    // The key-to-row lookup runs on the thread pool rather than the caller's
                    // thread.
                    ThreadPool.QueueUserWorkItem(new WaitCallback(ChangeLabel), printedLabelId);
                }
            }
            catch { }
        }

        /// <summary>
        /// Runs on the UI thread. It binds the new source, or clears everything when there is
        /// nothing to show, and then positions on the requested label.
        /// </summary>
        private void PopulateInvoked(XPServerCollectionSource labels, int printedLabelId)
        {
            try
            {
                m_nLabels = 0;
                bool valid = labels != null;
                if (valid)
                {
                    System.Collections.IList list = DxDataHelper.GetList(labels);
                    m_nLabels = list.Count;
                    // An empty submission is treated as invalid only when no specific label was
                    // requested. With a requested id, the empty source is still bound.
                    if ((printedLabelId == int.MinValue) && (list.Count == 0))
                    {
                        valid = false;
                    }
                }
                if (valid)
                {
                    // Without a requested label, the first matching row is fetched directly (top
                    // 1, unsorted) and its preview is started before the navigator is bound.
                    if (printedLabelId == int.MinValue)
                    {
                        Session session = XpoDbConnection.Instance.GetSession(true);
                        XPClassInfo ci = ((IXPDictionaryProvider)session.DataLayer).Dictionary.GetClassInfo(typeof(Label));
                        System.Collections.ICollection tmp = session.GetObjects(ci, labels.FixedFilterCriteria, new SortingCollection(), 1, false, true);
                        foreach (Label label in tmp)
                        {
                            SetLabelPreview(label);
                        }
                    }
                    m_navigator.Enabled = true;
                    m_navigator.DataSource = labels;
                }
                else
                {
                    // ClearSync also resets m_submissionId, so a later Populate for this same
                    // submission rebuilds the source again.
                    ClearSync();
                }
                // This is queued after DataSource is assigned because ChangeLabel reads the key
                // index from m_navigator.DataSource.
                if (printedLabelId != int.MinValue)
                {
                    ThreadPool.QueueUserWorkItem(new WaitCallback(ChangeLabel), printedLabelId);
                }
            }
            catch (Exception)
            {
                m_image.Image = null;
                this.ToolbarEnabled = false;
                this.Source = ImageSource.None;
            }
            // This sits outside the try so the tooltips are refreshed even when binding threw.
            SetPageTooltips(m_nLabels);
        }

        /// <summary>
        /// WaitCallback adapter for the thread-pool queue. It unboxes the printed label id.
        /// </summary>
        public void ChangeLabel(object state)
        {
            try
            {
                this.ChangeLabel((int)state);
            }
            catch {}
        }

        /// <summary>
        /// Reloads the bound collection, maps the printed label id to its row index through the
        /// server list, and posts the position change to the UI thread without waiting.
        /// </summary>
        public void ChangeLabel(int printedLabelId)
        {
            try
            {
                XPServerCollectionSource source = m_navigator.DataSource as XPServerCollectionSource;
                DxDataHelper.ReloadCollection(source);
                DevExpress.Data.IListServer serverList = DxDataHelper.GetServerList(source);
                int i = serverList.GetRowIndexByKey(printedLabelId);
                this.BeginInvoke(new DelegateKey(PopulateInvoked1), new object[1] { i });
            }
            catch {}
        }

        /// <summary>
        /// Setting Position raises PositionChanged, which runs PopulateFromNavigator and so starts
        /// the preview for that row.
        /// </summary>
        private void PopulateInvoked1(int position)
        {
            try
            {
                m_navigator.Position = position;
            }
            catch (Exception)
            {
                m_image.Image = null;
                this.ToolbarEnabled = false;
                this.Source = ImageSource.None;
            }
        }

        /// <summary>
        /// Records the label, shows the retrieving placeholder and restarts the one-shot timer with
        /// no period (-1). The actual load happens in UpdateTimer_Tick.
        /// </summary>
        private void SetLabelPreview(object state)
            // Caller is responsible for threading implications
        {
            try
            {
                m_currentLabel = state as Label;
                SetLabelRetrievingSync();
                m_updateTimer.Change(PreviewDelay, -1);
            }
            catch {}
        }

        /// <summary>
        /// Runs on the timer thread and chooses the image path from the LabelImageSource
        /// preference. UI updates go through synchronous Invoke. A missing generated preview is
        /// requested, and its result arrives later through PreviewReady.
        /// </summary>
        private void DoSetLabelPreview(object state)
            // Caller is responsible for threading implications
        {
            try
            {
                Label label = state as Label;
                if (GeneralPreferences.LabelImageSource == GeneralPreferences.LabelImageSources.DatabaseLabelImage)
                {
                    // The Image getter is read here on the worker thread, before SetLabelInvoked
                    // runs. SetLabelInvoked shows the image only when IsImageCached is true.
                    System.Drawing.Image image = label.Image;
                    base.Invoke(new DelegateLabel(this.SetLabelInvoked), new object[] { label });
                }
                else if (GeneralPreferences.LabelImageSource == GeneralPreferences.LabelImageSources.GeneratedLabelImage)
                {
                    LabelPreview preview = m_previewManager.GetPreview(label.PrintedLabelID);
                    if (preview == null)
                    {
                        m_previewManager.RequestPreview(label);
                    }
                    else
                    {
                        base.Invoke(new DelegateLabelPreview(SetPreviewInvoked), new object[] { preview, label });
                    }
                }
                else if (GeneralPreferences.LabelImageSource == GeneralPreferences.LabelImageSources.SaveAndGenerateLabelImage)
                {
                    if (label.Image != null)
                    {
                        base.Invoke(new DelegateLabel(this.SetLabelInvoked), new object[] { label });
                    }
                    else
                    {
                        LabelPreview preview = m_previewManager.GetPreview(label.PrintedLabelID);
                        if (preview == null)
                        {
                            // The placeholder switches to "generating" because the stored image
                            // was missing and a preview request is about to be sent.
                            SetLabelGeneratingSync();
                            m_previewManager.RequestPreview(label);
                        }
                        else
                        {
                            base.Invoke(new DelegateLabelPreview(SetPreviewInvoked), new object[] { preview, label });
                        }
                    }
                }
            }
            catch (Exception)
            {
                ClearImageSync();
            }
        }

        private void SetLabelInvoked(Label label)
        {
            try
            {
                // A null label clears the image. A label that is no longer current leaves the
                // image as it is, but the state lines below still run.
                if (label == null)
                {
                    m_image.Image = null;
                }
                else if (label.PrintedLabelID == m_currentLabel.PrintedLabelID)
                {
                    if (label.IsImageCached)
                    {
                        m_image.Image = label.Image;
                    }
                    else
                    {
                        m_image.Image = null;
                    }
                }
                m_image.NullText = GetLabelUnavailableText();
                m_image.Result = null;
                // Copy, Save and Print need an image, while Refresh stays enabled so that a
                // missing image can be retried.
                this.ToolbarEnabled = (m_image.Image != null);
                barButtonItemRefresh.Enabled = true;
                this.Source = (m_image.Image == null ? ImageSource.None : ImageSource.Database);
            }
            catch { }
        }

        private void SetPreviewInvoked(LabelPreview preview, Label label)
        {
            try
            {
                // Drops previews for labels that are no longer current.
                if ((label == null) || (label.PrintedLabelID != m_currentLabel.PrintedLabelID))
                {
                    return;
                }
                if (preview == null)
                {
                    m_image.Image = null;
                    m_image.Result = null;
                }
                else
                {
                    m_image.Image = preview.Image;
                    m_image.Result = preview.Result;
                }
                m_image.NullText = GetLabelUnavailableText();
                this.ToolbarEnabled = (m_image.Image != null);
                barButtonItemRefresh.Enabled = true;
                this.Source = (m_image.Image == null ? ImageSource.None : ImageSource.Generated);
            }
            catch { }
        }

        /// <summary>
        /// Reprints only the current label. It does nothing when none is selected.
        /// </summary>
        private void Reprint()
        {
            if (m_currentLabel != null)
            {
                ReprintJob job = new ReprintJob();
                job.AddReprint(m_currentLabel);
                job.Execute();
            }
        }

        private void m_navigator_PositionChanged(object sender, EventArgs e)
        {
            PopulateFromNavigator();
        }

        /// <summary>
        /// Timer callback on a thread-pool thread. m_currentLabel is copied once so that a
        /// concurrent selection cannot swap the label between the null check and the load.
        /// </summary>
        private void UpdateTimer_Tick(object state)
        {
            try
            {
                Label label = m_currentLabel;
                if (label == null)
                {
                    base.Invoke(new DelegateLabel(this.SetLabelInvoked), null);
                    return;
                }
                DoSetLabelPreview(label);
            }
            catch (Exception)
            {
                ClearImageSync();
            }
        }

        /// <summary>
        /// May run on a PreviewManager thread. Previews for any other PrintedLabelID are ignored.
        /// </summary>
        private void m_previewManager_PreviewReady(object sender, PreviewReadyEventArgs e)
        {
            try
            {
                if ((e.Label == null) || (e.Label.PrintedLabelID != m_currentLabel.PrintedLabelID))
                {
                    return;
                }
                // On a retry request this thread sleeps 4000 ms and asks again only if the same
                // label is still current. No UI update happens in that case.
                if (e.RetryRequest)
                {    // retry after 4 seconds
                    Thread.Sleep(4000);
                    if (e.Label.PrintedLabelID == m_currentLabel.PrintedLabelID)
                    {
                        m_previewManager.RequestPreview(m_currentLabel);
                    }
                }
                else if (this.InvokeRequired)
                {
                    base.Invoke(new DelegatePreviewReady(PreviewReadyInvoked), new object[] { e });
                }
                else
                {
                    PreviewReadyInvoked(e);
                }
            }
            catch {}
        }

        /// <summary>
        /// No staleness check is done here. It relies on the check in m_previewManager_PreviewReady
        /// before the Invoke.
        /// </summary>
        private void PreviewReadyInvoked(PreviewReadyEventArgs e)
        {
            try
            {
                m_image.Image = e.Preview.Image;
                m_image.Result = e.Preview.Result;
                m_image.NullText = GetLabelUnavailableText();
                this.ToolbarEnabled = (m_image.Image != null);
                barButtonItemRefresh.Enabled = true;
                this.Source = (m_image.Image == null ? ImageSource.None : ImageSource.Generated);
            }
            catch (Exception) 
            {
                ClearImageSync();
            }
        }

        /// <summary>
        /// Placeholder for a finished load with no image. DatabaseLabelImage gives "not found", the
        /// two generating preferences give "not generated", and any other value gives the generic
        /// text.
        /// </summary>
        private string GetLabelUnavailableText()
        {
            if (GeneralPreferences.LabelImageSource == GeneralPreferences.LabelImageSources.DatabaseLabelImage)
            {
                return BtStrings.IDS_LABELIMAGE_NOT_FOUND; //"<Label image not found>";
            }
            else if (GeneralPreferences.LabelImageSource == GeneralPreferences.LabelImageSources.GeneratedLabelImage ||
                     GeneralPreferences.LabelImageSource == GeneralPreferences.LabelImageSources.SaveAndGenerateLabelImage)
            {
                return BtStrings.IDS_LABELIMAGE_NOT_GENERATED; //"<Label image not generated>";
            }
            return BtStrings.IDS_LABELIMAGEUNAVAILABLE; //"<Label Image Unavailable>";
        }

        /// <summary>
        /// Gives the navigator its preferred size for a width of 150, within the 150 to 300 limits
        /// set in the designer. The control's minimum width then follows the navigator, and the
        /// host control is told about the new minimum.
        /// </summary>
        private void Preview_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                System.Drawing.Size navigatorSize = m_navigator.Size;
                navigatorSize.Width = 150;
                navigatorSize = m_navigator.GetPreferredSize(navigatorSize);
                m_navigator.Size = navigatorSize;
                System.Drawing.Size minSize = this.MinimumSize;
                minSize.Width = navigatorSize.Width;
                this.MinimumSize = minSize;
                m_plugin.MyPluginControl.PreviewMinSizeChanged();
            }
            catch { }
        }

        /// <summary>
        /// The placeholder text is laid out against the parent's display area. An empty rectangle
        /// is skipped so that the previous area is kept.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if ((m_image != null) && (this.Parent != null))
            {
                if (!this.Parent.DisplayRectangle.IsEmpty)
                {
                    m_image.NullTextDisplayRectangle = this.Parent.DisplayRectangle;
                }
            }
        }

        /// <summary>
        /// The delegate is stored so that OnHandleDestroyed removes the same instance it added.
        /// </summary>
        EventHandler m_imageResizeEventHandler = null;
        /// <summary>
        /// Parent resizing is tracked only while a window handle exists.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (this.Parent != null)
            {
                m_imageResizeEventHandler = new EventHandler(Parent_Resize);
                this.Parent.Resize += m_imageResizeEventHandler;
            }
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            if ((this.Parent != null) && (m_imageResizeEventHandler != null))
            {
                this.Parent.Resize -= m_imageResizeEventHandler;
            }
            base.OnHandleDestroyed(e);
        }

        /// <summary>
        /// Same update as OnResize, for resizes of the parent alone.
        /// </summary>
        void Parent_Resize(object sender, EventArgs e)
        {
            if ((m_image != null) && (this.Parent != null))
            {
                if (!this.Parent.DisplayRectangle.IsEmpty)
                {
                    m_image.NullTextDisplayRectangle = this.Parent.DisplayRectangle;
                }
            }
        }

        /// <summary>
        /// Re-runs the size logic. SizeChanged fires only on a real change, so setting the
        /// navigator's size again settles once its size is stable.
        /// </summary>
        private void m_navigator_SizeChanged(object sender, EventArgs e)
        {
            Preview_SizeChanged(sender, e);
        }

        // toolbar buttons
        private void barButtonItemCopy_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                m_image.CopyPreview();
            }
            catch { }
        }

        // context menu for copy
        private void ContextCopy_Click(object sender, EventArgs e)
        {
            barButtonItemCopy_ItemClick(null, null);
        }

        // toolbar button for saving
        private void barButtonItemSave_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                m_image.SavePreview();
            }
            catch { }
        }

        // context menu for saving
        private void ContextSave_Click(object sender, EventArgs e)
        {
            barButtonItemSave_ItemClick(null, null);
        }

        // toolbar button for reprint
        private void barButtonItemPrint_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                Reprint();
            }
            catch { }
        }

        // context menu for reprint
        private void ContextReprint_Click(object sender, EventArgs e)
        {
            barButtonItemPrint_ItemClick(null, null);
        }

        // toolbar refresh button
        private void barButtonItemRefresh_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            try
            {
                if (m_currentLabel != null)
                {
                    if (GeneralPreferences.LabelImageSource == GeneralPreferences.LabelImageSources.DatabaseLabelImage)
                    {
                        SetLabelRetrievingInvoked();
                        Label.RemoveImageFromCache(m_currentLabel.PrintedLabelID);
                        System.Drawing.Image data = m_currentLabel.Image;
                        SetLabelInvoked(m_currentLabel);
                    }
                    else if (GeneralPreferences.LabelImageSource == GeneralPreferences.LabelImageSources.GeneratedLabelImage)
                    {
                        SetLabelGeneratingInvoked();
                        m_previewManager.RemoveFromCache(m_currentLabel);
                        m_previewManager.RequestPreview(m_currentLabel);
                    }
                    else
                    {
                        SetLabelRetrievingInvoked();
                        Label.RemoveImageFromCache(m_currentLabel.PrintedLabelID);
                        System.Drawing.Image data = m_currentLabel.Image;
                        if (m_currentLabel.Image != null)
                        {
                            SetLabelInvoked(m_currentLabel);
                        }
                        else
                        {
                            SetLabelGeneratingInvoked();
                            m_previewManager.RemoveFromCache(m_currentLabel);
                            m_previewManager.RequestPreview(m_currentLabel);
                        }
                    }
                }
                // This also reloads the collection and the tooltips. If the row at this position
                // now holds a different label, that label is loaded. Otherwise the PrintedLabelID
                // check returns early.
                PopulateFromNavigator();
            }
            catch { }
        }

        // context menu for refresh
        private void ContextRefresh_Click(object sender, EventArgs e)
        {
            barButtonItemRefresh_ItemClick(null, null);
        }

        /// <summary>
        /// With no image the menu is not shown at all, so its Refresh item is also unreachable
        /// then.
        /// </summary>
        private void ContextMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (m_image.Image == null)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// These shortcuts call the actions directly, without checking ToolbarEnabled. F5 here only
        /// re-reads the navigator position and does not clear the caches the Refresh button clears.
        /// </summary>
        private void m_image_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.C)
            {
                m_image.CopyPreview();
            }
            else if (e.Control && e.KeyCode == Keys.S)
            {
                m_image.SavePreview();
            }
            else if (e.Control && e.KeyCode == Keys.P)
            {
                Reprint();
            }
            else if (e.KeyCode == Keys.F5)
            {
                PopulateFromNavigator();
            }
        }

        #region ILocalizable Members

        /// <summary>
        /// Marshals onto the UI thread, because LanguageChanging may come from another thread.
        /// </summary>
        public void Localize(CultureInfo culture)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    base.Invoke(new DelegateCulture(LocalizeInvoked), new object[] { culture });
                }
                else
                {
                    LocalizeInvoked(culture);
                }
            }
            catch { }
        }

        /// <summary>
        /// Re-applies the resource file for the new culture, then the string-table texts. Items[0]
        /// and Items[1] are the title and body of each supertip, in the order InitializeComponent
        /// added them.
        /// </summary>
        private void LocalizeInvoked(CultureInfo culture)
        {
            Seagull.BtSystem.UI.UiHelper.Localize(this, typeof(Preview), culture, false);
            NonResourceManagerLocalize();
            ComponentResourceManager resources = Seagull.BtSystem.UI.UiHelper.GetResourceManager(typeof(Preview));
            resources.ApplyResources(barButtonItemCopy.SuperTip.Items[0], "toolTipTitleItem1");
            resources.ApplyResources(barButtonItemCopy.SuperTip.Items[1], "toolTipItem1");
            resources.ApplyResources(barButtonItemSave.SuperTip.Items[0], "toolTipTitleItem2");
            resources.ApplyResources(barButtonItemSave.SuperTip.Items[1], "toolTipItem2");
            resources.ApplyResources(barButtonItemPrint.SuperTip.Items[0], "toolTipTitleItem3");
            resources.ApplyResources(barButtonItemPrint.SuperTip.Items[1], "toolTipItem3");
            resources.ApplyResources(barButtonItemRefresh.SuperTip.Items[0], "toolTipTitleItem4");
            resources.ApplyResources(barButtonItemRefresh.SuperTip.Items[1], "toolTipItem4");
        }

        public void NonResourceManagerLocalize()
        {
            LoadLocalizedStrings();
        }

        /// <summary>
        /// Builds a new context menu on every call, replacing the previous one, so texts follow the
        /// current language.
        /// </summary>
        private void LoadLocalizedStrings()
        {
            // context menu
            this.ContextMenuStrip = new ContextMenuStrip();
            this.ContextMenuStrip.Items.Add(BtStrings.IDS_COPY_LABEL_IMAGE, Seagull.BtSystem.UI.Properties.Resources.CopyButton, this.ContextCopy_Click);
            this.ContextMenuStrip.Items.Add(BtStrings.IDS_SAVE_LABEL_IMAGE_CONTEXT, Seagull.BtSystem.UI.Properties.Resources.SaveButton, this.ContextSave_Click);
            this.ContextMenuStrip.Items.Add(new ToolStripSeparator());
            this.ContextMenuStrip.Items.Add(BtStrings.IDS_REPRINT_THIS_LABEL, Resources.Print, this.ContextReprint_Click);
            this.ContextMenuStrip.Items.Add(new ToolStripSeparator());
            this.ContextMenuStrip.Items.Add(BtStrings.IDS_REFRESH, Resources.RepeatHS, this.ContextRefresh_Click);
            this.ContextMenuStrip.RenderMode = ToolStripRenderMode.System; // don't want any gradient fill
            this.ContextMenuStrip.Opening += new CancelEventHandler(ContextMenuStrip_Opening);

            // navigator buttons
            m_navigator.Buttons.First.Hint = BtStrings.IDS_FIRST_LABEL; //"First Label";
            m_navigator.Buttons.Last.Hint = BtStrings.IDS_LAST_LABEL; //"Last Label";
            m_navigator.Buttons.Next.Hint = BtStrings.IDS_NEXT_LABEL; //"Next Label";
            m_navigator.Buttons.Prev.Hint = BtStrings.IDS_PREVIOUS_LABEL; //"Previous Label";
            // Reuses the last known label count, because a language change does not change the
            // data.
            SetPageTooltips(m_nLabels);
            m_navigator.TextStringFormat = BtStrings.IDS_LABEL_TEXT_STRING_FORMAT; //"{0}/{1}";

            // label unavailable text
            m_image.NullText = GetLabelUnavailableText();
            // Recomputes the pane caption in the new language and notifies the plugin.
            SetPaneName();
        }

        /// <summary>
        /// Last label count seen. PopulateInvoked resets it. SetPageTooltips updates it only for
        /// counts above 1.
        /// </summary>
        private int m_nLabels = 0;
        /// <summary>
        /// With at most one label, tooltips are hidden and the count is left unchanged. Otherwise
        /// the page-jump hints name the page size or the end that will be reached. For example,
        /// with PageRecordCount 10 and 50 labels, Position 5 gives 5+10+1=16 &lt; 50, so "next
        /// page", while Position 45 gives "Last Label". For PrevPage, Position 5 is not above 10,
        /// so "First Label", while Position 20 gives "previous page". A negative Position shows
        /// both page hints.
        /// </summary>
        private void SetPageTooltips(int nLabels)
        {
            if (nLabels <= 1)
            {
                m_navigator.ShowToolTips = false;
                return;
            }
            m_navigator.ShowToolTips = true;
            m_nLabels = nLabels;
            int nPage = m_navigator.Buttons.PageRecordCount;
            if (m_navigator.Position < 0 || (m_navigator.Position + nPage + 1) < nLabels)
            {
                m_navigator.Buttons.NextPage.Hint = string.Format(BtStrings.IDS_NEXT_PREVIEW_PAGE, nPage);
            }
            else
            {
                m_navigator.Buttons.NextPage.Hint = BtStrings.IDS_LAST_LABEL; //"Last Label";
            }
            if (m_navigator.Position < 0 || (m_navigator.Position > nPage))
            {
                m_navigator.Buttons.PrevPage.Hint = string.Format(BtStrings.IDS_PREVIOUS_PREVIEW_PAGE, nPage);
            }
            else
            {
                m_navigator.Buttons.PrevPage.Hint = BtStrings.IDS_FIRST_LABEL; //"First Label";
            }
        }

        #endregion
    }
}
