/*
 * Hosts an ActiveX field chooser that fills a resizable tool window titled "Fields", and exposes
 * its underlying COM object to callers.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Maestro.Application.Controls
{
    public class ReportFieldChooser : Form
    {
        private IContainer components;
        private AxXtremeReportControl.AxFieldChooser fieldChooser;

        public ReportFieldChooser()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Casts the hosted ActiveX wrapper's underlying object on every read.
        /// </summary>
        public XtremeReportControl.FieldChooser FieldChooser =>
            (XtremeReportControl.FieldChooser)fieldChooser.GetOcx();

        /// <summary>
        /// Designer components are released only on explicit disposal, not from the finalizer, and
        /// the base cleanup always runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ReportFieldChooser));
            fieldChooser = new AxXtremeReportControl.AxFieldChooser();
            ((ISupportInitialize)fieldChooser).BeginInit();
            SuspendLayout();
            // 
            // fieldChooser
            // 
            fieldChooser.Dock = DockStyle.Fill;
            fieldChooser.Location = new Point(0, 0);
            fieldChooser.Name = "fieldChooser";
            fieldChooser.OcxState = (AxHost.State)resources.GetObject("fieldChooser.OcxState");
            fieldChooser.Size = new Size(112, 214);
            fieldChooser.TabIndex = 0;
            // 
            // ReportFieldChooser
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            ClientSize = new Size(112, 214);
            Controls.Add(fieldChooser);
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            Name = "ReportFieldChooser";
            Text = "Fields";
            ((ISupportInitialize)fieldChooser).EndInit();
            ResumeLayout(false);
        }
    }
}
