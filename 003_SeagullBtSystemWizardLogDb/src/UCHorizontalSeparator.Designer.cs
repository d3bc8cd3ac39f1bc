namespace Seagull.BtSystem.Wizard.LogDb
{
	partial class UCHorizontalSeparator
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel m_pnlBottom;
		private System.Windows.Forms.Panel m_pnlTop;

		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.m_pnlBottom = new System.Windows.Forms.Panel();
			this.m_pnlTop = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// m_pnlBottom
			// 
			this.m_pnlBottom.BackColor = System.Drawing.Color.White;
			this.m_pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.m_pnlBottom.Location = new System.Drawing.Point( 0, 1 );
			this.m_pnlBottom.Name = "m_pnlBottom";
			this.m_pnlBottom.Size = new System.Drawing.Size( 285, 1 );
			this.m_pnlBottom.TabIndex = 0;
			// 
			// m_pnlTop
			// 
			this.m_pnlTop.BackColor = System.Drawing.SystemColors.ControlDark;
			this.m_pnlTop.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.m_pnlTop.Location = new System.Drawing.Point( 0, 0 );
			this.m_pnlTop.Name = "m_pnlTop";
			this.m_pnlTop.Size = new System.Drawing.Size( 285, 1 );
			this.m_pnlTop.TabIndex = 1;
			// 
			// UCHorizontalSeparator
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add( this.m_pnlTop );
			this.Controls.Add( this.m_pnlBottom );
			this.Margin = new System.Windows.Forms.Padding( 0 );
			this.Name = "UCHorizontalLine";
			this.Size = new System.Drawing.Size( 285, 2 );
			this.ResumeLayout( false );
		}
	}
}
