#region Using directives

using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using System.Drawing;

#endregion

namespace Maestro.Application.Events 
{
	public partial class EventsFilterForm : System.Windows.Forms.Form
	{

		#region Windows Form Designer generated code

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EventsFilterForm));
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonHelp = new System.Windows.Forms.Button();
			this.layoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.layoutButtons = new System.Windows.Forms.FlowLayoutPanel();
			this.layoutPanel.SuspendLayout();
			this.layoutButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			resources.ApplyResources(this.buttonOK, "buttonOK");
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.UseVisualStyleBackColor = true;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			// 
			// buttonHelp
			// 
			resources.ApplyResources(this.buttonHelp, "buttonHelp");
			this.buttonHelp.Name = "buttonHelp";
			this.buttonHelp.UseVisualStyleBackColor = true;
			this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
			// 
			// layoutPanel
			// 
			resources.ApplyResources(this.layoutPanel, "layoutPanel");
			this.layoutPanel.Controls.Add(this.layoutButtons, 0, 1);
			this.layoutPanel.Name = "layoutPanel";
			// 
			// layoutButtons
			// 
			resources.ApplyResources(this.layoutButtons, "layoutButtons");
			this.layoutButtons.Controls.Add(this.buttonHelp);
			this.layoutButtons.Controls.Add(this.buttonCancel);
			this.layoutButtons.Controls.Add(this.buttonOK);
			this.layoutButtons.Name = "layoutButtons";
			// 
			// EventsFilterForm
			// 
			this.AcceptButton = this.buttonOK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.Controls.Add(this.layoutPanel);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EventsFilterForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.layoutPanel.ResumeLayout(false);
			this.layoutPanel.PerformLayout();
			this.layoutButtons.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonHelp;
		private System.Windows.Forms.TableLayoutPanel layoutPanel;
		private System.Windows.Forms.FlowLayoutPanel layoutButtons;
	}
}
