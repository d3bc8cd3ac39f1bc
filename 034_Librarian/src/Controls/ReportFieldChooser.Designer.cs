using System.Windows.Forms;
using Seagull.BtSystem.Support;
using Seagull.Librarian;
using Seagull.Librarian.Core;
using AxXtremeReportControl;
using XrptCtrlsLib = XtremeReportControl;

namespace Librarian.Controls
{
    public class ReportFieldChooser : Form
    {
        private System.ComponentModel.IContainer components = null;

        public ReportFieldChooser()
        {
            this.InitializeComponent();
        }

        public XrptCtrlsLib.FieldChooser FieldChooser
        {
            get { return (XrptCtrlsLib.FieldChooser)fieldChooser.GetOcx(); }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportFieldChooser));
            this.fieldChooser = new AxXtremeReportControl.AxFieldChooser();
            ((System.ComponentModel.ISupportInitialize)(this.fieldChooser)).BeginInit();
            this.SuspendLayout();
            //
            // fieldChooser
            //
            resources.ApplyResources(this.fieldChooser, "fieldChooser");
            this.fieldChooser.Name = "fieldChooser";
            this.fieldChooser.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("fieldChooser.OcxState")));
            //
            // ReportFieldChooser
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.fieldChooser);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "ReportFieldChooser";
            ((System.ComponentModel.ISupportInitialize)(this.fieldChooser)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private AxFieldChooser fieldChooser;

    }
}
