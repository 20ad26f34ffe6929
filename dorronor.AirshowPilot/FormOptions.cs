/*
 * Options screen with a profile page and a settings page, each in its own panel that a select
 * button on the bottom tool strip shows. The constructor registers that strip and the profile
 * control's tool strip with the base form, then docks both panels to fill and hides them. Loading
 * the form clicks the profile button. Base colour changes pass down to both child controls, and
 * hiding the form saves user data, showing any error as a message.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace dorronor.AirshowPilot
{
	internal class FormOptions : ApSubFormBase
	{
		// ***********************************************
		#region ---  Windows Form Designer Stuff  ---
		// ***********************************************

		private System.ComponentModel.IContainer components;

		private CntlOptSettings cntlSettings;
		private ApToolStrip toolStripMySelection;
		private ApToolStripButtonSelect buttonSelectProfile;
		private ApToolStripButtonSelect buttonSelectSettings;
		private System.Windows.Forms.Panel panelSettings;
		private System.Windows.Forms.Panel panelProfile;
		private CntlOptProfile cntlProfile;


		/// <summary> Clean up any resources being used.</summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormOptions));
            this.cntlSettings = new dorronor.AirshowPilot.CntlOptSettings();
            this.toolStripMySelection = new dorronor.AirshowPilot.ApToolStrip();
            this.buttonSelectProfile = new dorronor.AirshowPilot.ApToolStripButtonSelect();
            this.panelProfile = new System.Windows.Forms.Panel();
            this.cntlProfile = new dorronor.AirshowPilot.CntlOptProfile();
            this.buttonSelectSettings = new dorronor.AirshowPilot.ApToolStripButtonSelect();
            this.panelSettings = new System.Windows.Forms.Panel();
            this.toolStripMySelection.SuspendLayout();
            this.panelProfile.SuspendLayout();
            this.panelSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // cntlSettings
            // 
            this.cntlSettings.Dock = System.Windows.Forms.DockStyle.Top;
            this.cntlSettings.Location = new System.Drawing.Point(0, 0);
            this.cntlSettings.Margin = new System.Windows.Forms.Padding(0);
            this.cntlSettings.Name = "cntlSettings";
            this.cntlSettings.Size = new System.Drawing.Size(780, 147);
            this.cntlSettings.TabIndex = 0;
            // 
            // toolStripMySelection
            // 
            this.toolStripMySelection.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolStripMySelection.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.buttonSelectProfile,
            this.buttonSelectSettings});
            this.toolStripMySelection.Location = new System.Drawing.Point(0, 527);
            this.toolStripMySelection.Name = "toolStripMySelection";
            this.toolStripMySelection.Size = new System.Drawing.Size(780, 39);
            this.toolStripMySelection.TabIndex = 5;
            this.toolStripMySelection.Text = "apToolStrip1";
            // 
            // buttonSelectProfile
            // 
            this.buttonSelectProfile.ApFunctionalControl = this.panelProfile;
            this.buttonSelectProfile.Image = ((System.Drawing.Image)(resources.GetObject("buttonSelectProfile.Image")));
            this.buttonSelectProfile.Name = "buttonSelectProfile";
            this.buttonSelectProfile.Size = new System.Drawing.Size(46, 36);
            this.buttonSelectProfile.ToolTipText = "400ButtonProfile";
            // 
            // panelProfile
            // 
            this.panelProfile.Controls.Add(this.cntlProfile);
            this.panelProfile.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelProfile.Location = new System.Drawing.Point(0, 178);
            this.panelProfile.Name = "panelProfile";
            this.panelProfile.Size = new System.Drawing.Size(780, 125);
            this.panelProfile.TabIndex = 7;
            // 
            // cntlProfile
            // 
            this.cntlProfile.AutoSize = true;
            this.cntlProfile.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.cntlProfile.Location = new System.Drawing.Point(0, 0);
            this.cntlProfile.Margin = new System.Windows.Forms.Padding(0);
            this.cntlProfile.Name = "cntlProfile";
            this.cntlProfile.Size = new System.Drawing.Size(472, 340);
            this.cntlProfile.TabIndex = 0;
            // 
            // buttonSelectSettings
            // 
            this.buttonSelectSettings.ApFunctionalControl = this.panelSettings;
            this.buttonSelectSettings.Image = ((System.Drawing.Image)(resources.GetObject("buttonSelectSettings.Image")));
            this.buttonSelectSettings.Name = "buttonSelectSettings";
            this.buttonSelectSettings.Size = new System.Drawing.Size(46, 36);
            this.buttonSelectSettings.ToolTipText = "400ButtonSettings";
            // 
            // panelSettings
            // 
            this.panelSettings.Controls.Add(this.cntlSettings);
            this.panelSettings.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelSettings.Location = new System.Drawing.Point(0, 303);
            this.panelSettings.Name = "panelSettings";
            this.panelSettings.Size = new System.Drawing.Size(780, 133);
            this.panelSettings.TabIndex = 6;
            // 
            // FormOptions
            // 
            this.ApHeaderText = "400OptionsTitle";
            this.Controls.Add(this.panelSettings);
            this.Controls.Add(this.panelProfile);
            this.Controls.Add(this.toolStripMySelection);
            this.Name = "FormOptions";
            this.Load += new System.EventHandler(this.FormOptions_Load);
            this.VisibleChanged += new System.EventHandler(this.FormOptions_VisibleChanged);
            this.Controls.SetChildIndex(this.toolStripMySelection, 0);
            this.Controls.SetChildIndex(this.panelProfile, 0);
            this.Controls.SetChildIndex(this.panelSettings, 0);
            this.toolStripMySelection.ResumeLayout(false);
            this.toolStripMySelection.PerformLayout();
            this.panelProfile.ResumeLayout(false);
            this.panelProfile.PerformLayout();
            this.panelSettings.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion // Windows Form Designer Stuff *************


		public FormOptions()
		{
			// Must run first, because the fields used below stay null until this creates the
			// controls.
			InitializeComponent();

			// Registers the bottom strip so its select buttons switch between the profile and
			// settings panels; the profile button also brings in the profile control's own tool
			// strip.
			AddSelectiveItems(toolStripMySelection);
			buttonSelectProfile.AddFunctionalItems(cntlProfile.toolStripFunction);

			// Both panels fill the client area and start hidden, so only the panel picked by a
			// select button is shown.
			panelProfile.Dock = DockStyle.Fill;
			panelSettings.Dock = DockStyle.Fill;
			
			panelProfile.Visible = false;
			panelSettings.Visible = false;
		}

		protected override void OnBaseColorChanged(EventArgs e)
		{
			base.OnBaseColorChanged(e);

			// Each child control gets the form's current colour every time it changes.
			cntlProfile.ApBaseColor = ApBaseColor;
			cntlSettings.ApBaseColor = ApBaseColor;
		}

		private void FormOptions_Load(object sender, EventArgs e)
		{
			// Selects the profile panel on first load so the form never opens with both panels
			// hidden.
			buttonSelectProfile.PerformClick();
		}

		private void FormOptions_VisibleChanged(object sender, EventArgs e)
		{
			// The form becoming visible does nothing here; only a change to hidden saves.
			if (! Visible) {
				//save changes when the form is hidden, because user may not close the application.
				try {
					// A failure is shown, so hiding the form never throws.
					AppData.SaveUserData();
				}
				catch (Exception ex) {
					ShowMessage(ex.Message, MessageBoxIcon.Error);
				}
			}
		}

	}
}
