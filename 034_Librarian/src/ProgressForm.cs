/*
 * A fixed, captionless dialog that stacks a message label, a progress bar and a cancel button in a
 * three-row table, with texts and sizes loaded from the form's resources. Callers drive it only
 * through write-only properties for the label text, bar style, bar value and cancel-button
 * visibility. Pressing cancel first raises Cancel to every subscriber and then closes the form, so
 * subscribers run while the form is still open.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Librarian
{
    /// <summary>
    /// Represents a windows form for notifying progress to the user.
    /// </summary>
    public class ProgressForm : Form
    {
        #region Fields

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label labelMessage;
        private System.Windows.Forms.Button buttonCancel;

        #endregion

        /// <summary>
        /// Gets or sets the message text.
        /// </summary>
        public string ProgressMessage
        {
            set { this.labelMessage.Text = value; }
        }

        /// <summary>
        /// Gets or sets the progress bar style.
        /// </summary>
        public ProgressBarStyle ProgressBarStyle
        {
            // InitializeComponent starts the bar in Marquee style, where the Value setter has no
            // visible effect until the style is switched to Continuous.
            set { this.progressBar1.Style = value; }
        }

        /// <summary>
        /// Gets or sets the progress bar value.
        /// </summary>
        public int ProgressValue
        {
            // ProgressBar rejects values outside its Minimum and Maximum; neither is set in code
            // here, so the allowed range comes from the control defaults or the resources.
            set { this.progressBar1.Value = value; }
        }

        /// <summary>
        /// Initializes a new instance of the ProgressForm class.
        /// </summary>
        public ProgressForm()
        {
            InitializeComponent();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProgressForm));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.labelMessage = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.labelMessage, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.progressBar1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.buttonCancel, 0, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // labelMessage
            // 
            resources.ApplyResources(this.labelMessage, "labelMessage");
            this.labelMessage.Name = "labelMessage";
            // 
            // progressBar1
            // 
            resources.ApplyResources(this.progressBar1, "progressBar1");
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // ProgressForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProgressForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region Events

        public event EventHandler Cancel;

        /// <summary>
        /// Gets or sets a value indicating whether the cancel button will bev available.
        /// </summary>
        public bool EnableCancel
        {
            // ControlBox is false, so hiding this button leaves the user no control on the form
            // for closing it.
            set { this.buttonCancel.Visible = value; }
        }

        #endregion

        #region Event Handlers

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Copying the delegate to a local first means a subscriber removed between the null
            // check and the call cannot turn the call into a null invocation.
            EventHandler handler = Cancel;
            if (handler != null)
            {
                handler(this, e);
            }
            // Close runs even when no one subscribes to Cancel.
            this.Close();
        }

        #endregion
    }
}
